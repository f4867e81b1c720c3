/*
 * Exercises the WBS picker end to end. Each test builds a WBSIntfc or a picker form over its own
 * copy of the sample project, and Pick plays the steps on the shown dialog while collecting
 * message boxes. The tests cover what each selection mode shows and returns, the hyperlink get and
 * set actions, the new-package action through the host, project notifications, saving and
 * restoring the layout, and the XLS export. Ids come from Sample.Id, so the numbers in the asserts
 * name rows of sample-wbs.xml.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using exnMediatorLib;
using exnMediatorLib.ParameterClasses;
using ILVSLib;
using ILVSLib.Notifications;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WBSHost;

using Xunit;

using static exnWBS.Tests.Driver;
using static exnWBS.Tests.Sample;

namespace exnWBS.Tests
{
    public class PlugInTests
    {
        /// <summary>
        /// The text the picker shows when select is pressed with no package chosen; tests compare
        /// Messages with it.
        /// </summary>
        private const String NoWorkSelected = "Δεν επιλέχθηκε εργασία.";

        [Fact]
        public void Select2dShowsTheTreeFocusesCurAndReturnsAPackageOnly()
        {
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), Project());
            List<WPsSelFrm> forms = new List<WPsSelFrm>();
            String chosen = Pick(Select(intfc, WBSSelMode.WBSSel2d, cur: Id(202)), f =>
            {
                forms.Add(f);
                Assert.Equal(new Object[] { "Χωματουργικά", "Σκυροδέματα", "Οπλισμός θεμελίωσης", "Οπλισμός πλακών", "Οπλισμός άλλης εφαρμογής" }, Texts(f.tlWPs.Nodes));
                Assert.Equal(new Object[] { "Σκυρόδεμα C20/25", "Σκυρόδεμα C25/30", "Ξυλότυποι", "Προκατασκευασμένα στοιχεία (web)", "Χαλύβδινοι οπλισμοί" }, Texts(f.tlWPs.Nodes[1].Nodes));
                ImageList images = (ImageList)f.tlWPs.SelectImageList;
                // Image indices are looked up by key in the tree's own image list, so the asserts
                // hold whatever order that list has: node 100 gets the group image, 101 and 102
                // the work item image, and 201 to 204 the bzprc images.
                Assert.Equal(new[] { "GroupItem_16", "WorkItem_16", "WorkItem_16", "bzprcITEM16", "bzprcPROD16", "bzprcSTRUC16", "bzprcSTRUC16" }.Select(images.Images.IndexOfKey),
                             new[] { 100, 101, 102, 201, 202, 203, 204 }.Select(n => f.tlWPs.FindNodeByKeyID(Id(n)).ImageIndex));
                Assert.Equal(new[] { "WPDescr", "WPCode", "WPUnit", "WPPrice" }, f.tlWPs.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.FieldName));
                // CurWPGID decides which node has the focus when the picker opens.
                Assert.Equal(Id(202), f.tlWPs.FocusedNode["WPGID"]);
                Click(f, "sbSelect");
            });
            // The result is the focused package's id in Guid string form.
            Assert.Equal(Id(202).ToString(), chosen);

            // The same form again; a gone package leaves the focus on the first node, a group.
            chosen = Pick(Select(intfc, WBSSelMode.WBSSel2d, cur: Guid.NewGuid()), f =>
            {
                forms.Add(f);
                Assert.Same(f.tlWPs.Nodes[0], f.tlWPs.FocusedNode);
                Click(f, "sbSelect");
            }, f =>
            {
                // This second step runs only after the first step's message box was recorded and
                // closed, so the list holds exactly that text.
                Assert.Equal(new[] { NoWorkSelected }, Messages);
                f.tlWPs.FocusedNode = f.tlWPs.FindNodeByKeyID(Id(101));
                // Double-clicking the tree picks the focused package, as the select button does.
                DoubleClick(f.tlWPs);
            });
            Assert.Equal(Id(101).ToString(), chosen);
            Assert.Same(forms[0], forms[1]);
        }

        [Fact]
        public void SelectIfcWithMultiAndNoneReturnsTheTickedPackagesTheEmptyGuidOrNothing()
        {
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), Project());
            // The same deferred call is reused for three picks on the one form.
            Func<Object> select = Select(intfc, WBSSelMode.WBSSelIfc, multi: true, none: true);
            String chosen = Pick(select, f => Click(f, "sbSelect"), f =>
            {
                // Pressing select with nothing ticked is refused.
                Assert.Equal(new[] { NoWorkSelected }, Messages);
                foreach (int n in new[] { 100, 202, 101 }) f.tlWPs.FindNodeByKeyID(Id(n)).Checked = true;
                Click(f, "sbSelect");
            });
            // Ticking 100, 202 and 101 yields 101;202: node 100, which has the group image, is
            // left out, and the order is not the ticking order.
            Assert.Equal(Id(101) + ";" + Id(202), chosen);

            // Select none returns Guid.Empty in string form, while cancel returns an empty string.
            Assert.Equal("00000000-0000-0000-0000-000000000000", Pick(select, f =>
            {
                // The selection starts empty on the reused form.
                Assert.Empty(f.tlWPs.Selection);
                Click(f, "sbSelectNone");
            }));
            Assert.Equal("", Pick(select, f => Click(f, "sbCancel")));

            // The same form for a single pick without "none" takes this call's settings.
            Pick(Select(intfc, WBSSelMode.WBSSelIfc), f =>
            {
                Assert.False(f.tlWPs.OptionsSelection.MultiSelect);
                Assert.False(f.Controls.Find("sbSelectNone", true)[0].Visible);
                Click(f, "sbCancel");
            });
        }

        [Fact]
        public void SelectRebarsWithoutALicenceOpensThePlainPicker()
        {
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), Project());
            Pick(Select(intfc, WBSSelMode.WBSSelRebars), f =>
            {
                // The licence stub answers false for every product, so the rebar mode opens the
                // plain picker itself and not a subclass.
                Assert.Equal(typeof(WPsSelFrm), f.GetType());
                Click(f, "sbCancel");
            });
        }

        [Fact]
        public void RebarPickerShowsTheModuleRebarGroupsAndTakesOnlyAGroupWithoutChildren()
        {
            // Built directly, without WBSIntfc, over a fresh project.
            ampRebarElmntWBSSelectFrm frm = new ampRebarElmntWBSSelectFrm(Project());
            String chosen = Pick(() => frm.GetWPs("", false, false), f =>
            {
                // Only the module's rebar groups are listed, with the description column alone and
                // the tools bar hidden.
                Assert.Equal(new Object[] { "Οπλισμός θεμελίωσης", "Οπλισμός πλακών" }, Texts(f.tlWPs.Nodes));
                Assert.Equal(new Object[] { "Πέδιλα", "Συνδετήριες δοκοί" }, Texts(f.tlWPs.Nodes[0].Nodes));
                Assert.Equal(new[] { "WPDescr" }, f.tlWPs.Columns.Where(c => c.Visible).Select(c => c.FieldName));
                Assert.False(Tools(f).Visible);
                // Node 300 has subgroups, so select is refused with a message, and the next step
                // picks 400.
                f.tlWPs.FocusedNode = f.tlWPs.FindNodeByKeyID(Id(300));
                Click(f, "sbSelect");
            }, f =>
            {
                Assert.Equal(new[] { "Επιλέξτε ομάδα οπλισμού χωρίς υποομάδες." }, Messages);
                f.tlWPs.FocusedNode = f.tlWPs.FindNodeByKeyID(Id(400));
                Click(f, "sbSelect");
            });
            Assert.Equal(Id(400).ToString(), chosen);
        }

        [Fact]
        public void SelectMumTakesNoTextLineAndHasNoNoneButtonOrTools()
        {
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), Project());
            String chosen = Pick(Select(intfc, WBSSelMode.WBSSelMuM), f =>
            {
                Assert.False(f.Controls.Find("sbSelectNone", true)[0].Visible);
                Assert.False(Tools(f).Visible);
                TreeListNode textLine = f.tlWPs.FindNodeByKeyID(Id(103));
                // A text line shows no image (index -1) and cannot be picked.
                Assert.Equal(-1, textLine.ImageIndex);
                f.tlWPs.FocusedNode = textLine;
                Click(f, "sbSelect");
            }, f =>
            {
                Assert.Equal(new[] { NoWorkSelected }, Messages);
                f.tlWPs.FocusedNode = f.tlWPs.FindNodeByKeyID(Id(101));
                Click(f, "sbSelect");
            });
            Assert.Equal(Id(101).ToString(), chosen);
        }

        [Fact]
        public void HyperlinkGetReturnsThePackageLinkOrEmpty()
        {
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), Project());
            Assert.Equal("https://example.org/xom-1", intfc.IntfcExec(ProjMdtrActions.pmaWBSHyperlinkGet, Id(101)));
            // An unknown id gives an empty string rather than an error.
            Assert.Equal("", intfc.IntfcExec(ProjMdtrActions.pmaWBSHyperlinkGet, Guid.NewGuid()));
        }

        [Fact]
        public void HyperlinkSetChangesTheCachedRowAndTheStore()
        {
            // The file path is kept so that a second host can reopen the same copy.
            String file;
            HostProject proj = Project(out file);
            new WBSIntfc(new MediatorBase(), proj).IntfcExec(ProjMdtrActions.pmaWBSHyperlinkSet, new HyperlinkPrms { Id = Id(102), Hyperlink = "https://example.org/new" });

            DataRow cached = proj.WBS.Rows.Cast<DataRow>().Single(r => Id(102).Equals(r["WPGID"]));
            Assert.Equal("https://example.org/new", cached["WPHyperlink"]);
            // The cached row's change is accepted after the save, which leaves it Unchanged.
            Assert.Equal(DataRowState.Unchanged, cached.RowState);
            // A new host over the same file reads the new link, so the link reached the saved
            // store.
            WBSIntfc later = new WBSIntfc(new MediatorBase(), new HostProject(file));
            Assert.Equal("https://example.org/new", later.IntfcExec(ProjMdtrActions.pmaWBSHyperlinkGet, Id(102)));
        }

        [Fact]
        public void NewWorkPackageAsksTheHostAndReloadsTheTree()
        {
            RecordingHost host = new RecordingHost();
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), host);
            // The first step clicks bbiNew; the second checks what reached the host.
            Pick(Select(intfc, WBSSelMode.WBSSel2d), f => Tools(f).Items["bbiNew"].PerformClick(), f =>
            {
                // Single also checks that the click made exactly one mediator call.
                ProjectUIActionPrms prms = (ProjectUIActionPrms)host.Calls.Single().Item2;
                Assert.Equal(ProjMdtrActions.eExecProjectManageWPUIAction, host.Calls[0].Item1);
                Assert.Equal(ProjectUIAction.ManageWP, prms.ActionId);
                Assert.Equal(host.OperationId, prms.OperationId);
                // The picker passes the host it was built on as the action's project.
                Assert.Same(host, prms.Proj);
                // A top-level node with that description now shows last, so the tree was reloaded
                // after the call.
                Assert.Equal("Νέα εργασία", f.tlWPs.Nodes.Cast<TreeListNode>().Last()["WPDescr"]);
                Click(f, "sbCancel");
            });

            // This is a static flag. It is reset in finally so later tests see the default, which
            // holds only because tests do not run in parallel.
            AppSpec.Flags.HideWPsEditInselection = true;
            try
            {
                Pick(Select(new WBSIntfc(new MediatorBase(), Project()), WBSSelMode.WBSSel2d), f =>
                {
                    Assert.False(Tools(f).Items["bbiNew"].Available);
                    Click(f, "sbCancel");
                });
            }
            finally
            {
                AppSpec.Flags.HideWPsEditInselection = false;
            }
        }

        [Fact]
        public void ProjectNotificationsReloadOrFocusTheTreeOfTheirProjectOnly()
        {
            HostProject proj = Project();
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), proj);
            WPsSelFrm form = null;
            // The form is kept so that its tree can be checked while it is hidden.
            Pick(Select(intfc, WBSSelMode.WBSSel2d), f => { form = f; Click(f, "sbCancel"); });

            Guid whileHidden = AddPackage(proj);
            NotificationsManager.SendProjectNotification(proj.ProjGID, new ProjectViewNotificationMessage { ProjId = proj.ProjGID, Code = ProjectViewNotificationCode.WBSUIChanged });
            // A hidden form ignores the notification; its tree is reloaded when it is shown again.
            Assert.Null(form.tlWPs.FindNodeByKeyID(whileHidden));
            Pick(Select(intfc, WBSSelMode.WBSSel2d), f =>
            {
                Assert.NotNull(f.tlWPs.FindNodeByKeyID(whileHidden));
                Guid whileShown = AddPackage(proj);
                // While the form is shown, ProjectChanged reloads the tree at once.
                NotificationsManager.SendProjectNotification(proj.ProjGID, new ProjectViewNotificationMessage { ProjId = proj.ProjGID, Code = ProjectViewNotificationCode.ProjectChanged });
                Assert.NotNull(f.tlWPs.FindNodeByKeyID(whileShown));

                Guid ofOther = AddPackage(proj);
                // Notifications for another project id neither reload the tree nor move the focus.
                f.HandleNotification(new ProjectViewNotificationMessage { ProjId = Guid.NewGuid(), Code = ProjectViewNotificationCode.WBSUIChanged });
                f.HandleNotification(new ProjectViewNotificationMessage { ProjId = Guid.NewGuid(), Code = ProjectViewNotificationCode.FocusNode, Data = new pncFocusNodeInfo { WPId = Id(203) } });
                Assert.Null(f.tlWPs.FindNodeByKeyID(ofOther));
                Assert.Same(f.tlWPs.Nodes[0], f.tlWPs.FocusedNode);

                // Sent through the manager with this project's id, FocusNode moves the focus to
                // the given package.
                NotificationsManager.SendProjectNotification(proj.ProjGID, new ProjectViewNotificationMessage { ProjId = proj.ProjGID, Code = ProjectViewNotificationCode.FocusNode, Data = new pncFocusNodeInfo { WPId = Id(203) } });
                Assert.Equal(Id(203), f.tlWPs.FocusedNode["WPGID"]);
                Click(f, "sbCancel");
            });
        }

        /// <summary>A later version of the picker, whose layout versions differ.</summary>
        private class LaterWPsSelFrm : WPsSelFrm
        {
            public LaterWPsSelFrm(exnLib.IProjectDomainExt proj) : base(proj) { }
            public override void SetControlsLayoutVersion()
            {
                // The base sets its versions first, so these later values are the ones in force.
                base.SetControlsLayoutVersion();
                FrmLayoutVersion = "later";
                tlWPs.OptionsLayout.LayoutVersion = "later";
            }
        }

        [Fact]
        public void LayoutIsSavedOnCloseRestoredWhileItsVersionsMatchAndReset()
        {
            // Removing a saved layout makes the test start from the form's defaults.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "exnWBS", "WPsSelFrm.Extraxion.layout"));
            Size size = Size.Empty;
            Pick(Select(new WBSIntfc(new MediatorBase(), Project()), WBSSelMode.WBSSel2d), f =>
            {
                // The default size is kept for comparison after the reset and in the later form.
                size = f.Size;
                f.Size = new Size(600, 400);
                f.tlWPs.Columns[0].Width = 222;
                f.tlWPs.Columns.First(c => c.FieldName == "WPPrice").Visible = false;
                // Cancel still closes the form, and closing saves the layout.
                Click(f, "sbCancel");
            });
            Pick(Select(new WBSIntfc(new MediatorBase(), Project()), WBSSelMode.WBSSel2d), f =>
            {
                Assert.Equal(new Size(600, 400), f.Size);
                Assert.Equal(222, f.tlWPs.Columns[0].Width);
                Assert.False(f.tlWPs.Columns.First(c => c.FieldName == "WPPrice").Visible);
                // ResetLayout brings back the default size, a first column 364 wide and the price
                // column.
                f.tlWPs.ContextMenuStrip.Items["ResetLayout"].PerformClick();
                Assert.Equal(size, f.Size);
                Assert.Equal(364, f.tlWPs.Columns[0].Width);
                Assert.True(f.tlWPs.Columns.First(c => c.FieldName == "WPPrice").Visible);
                f.Size = new Size(600, 400);
                f.tlWPs.Columns[0].Width = 250;
                // This second changed layout is saved with the picker's versions.
                Click(f, "sbCancel");
            });
            LaterWPsSelFrm later = new LaterWPsSelFrm(Project());
            Pick(() => later.GetWPs("", false, false), f =>
            {
                // The later form's versions differ from the saved ones, so it opens with the
                // defaults instead of 600 by 400 and a width of 250.
                Assert.Equal(size, f.Size);
                Assert.Equal(364, f.tlWPs.Columns[0].Width);
                Click(f, "sbCancel");
            });
        }

        [Fact]
        public void ExportWritesTheVisibleColumnsAndARowPerNode()
        {
            String xls = Path.GetTempFileName();
            Pick(Select(new WBSIntfc(new MediatorBase(), Project()), WBSSelMode.WBSSel2d), f =>
            {
                f.ExportFormToXLS(xls);
                Click(f, "sbCancel");
            });
            using (FileStream stream = File.OpenRead(xls))
            {
                ISheet sheet = new HSSFWorkbook(stream).GetSheet("tlWPs");
                // Row 0 holds the captions of the visible columns, in display order.
                Assert.Equal(new[] { "Περιγραφή", "Κωδικός", "ΜΜ", "Τιμή" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                // LastRowNum is zero-based, so 16 means sixteen node rows under the header.
                Assert.Equal(16, sheet.LastRowNum);
                // A group's row comes just before its first child's row.
                Assert.Equal(new[] { "Χωματουργικά", "Εκσκαφή θεμελίων σε έδαφος γαιώδες" }, new[] { 1, 2 }.Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
                // Prices are written as numbers, not as text.
                Assert.Equal(12.5, sheet.GetRow(2).GetCell(3).NumericCellValue);
            }
        }
    }
}
