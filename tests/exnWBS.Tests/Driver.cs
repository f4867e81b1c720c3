/*
 * Drives modal WinForms pickers from inside their own message loop and supplies the sample data
 * the tests use. Pick starts a WinForms timer and then makes the call that shows the dialog. The
 * dialog's modal loop raises the ticks, which close message boxes, queue one step at a time onto
 * the picker and give up once the steps are done. Sample copies sample-wbs.xml into a fresh
 * temporary file for each project and builds the deferred select calls that Pick runs.
 * RecordingHost forwards every member to such a project and logs each mediator call first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using exnLib;
using exnMediatorLib;
using HostServices;
using ILVSLib;
using WBSHost;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace exnWBS.Tests
{
    /// <summary>
    /// Plays the user of a modal picker: runs each step on the shown dialog, one at a time, and
    /// answers the message boxes, keeping their texts.
    /// </summary>
    internal static class Driver
    {
        /// <summary>
        /// Filled by Pick's ticks and cleared at the start of each Pick; because it is static, it
        /// depends on the tests running one at a time.
        /// </summary>
        public static readonly List<String> Messages = new List<String>();

        public static String Pick(Func<Object> call, params Action<WPsSelFrm>[] steps)
        {
            Exception failure = null;
            // next indexes the step to run, and idle counts ticks after the last step, so at 100
            // ms a tick the picker has just over five seconds to close.
            int next = 0, idle = 0;
            bool busy = false;
            Messages.Clear();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // A message box is closed even while a step is busy, because a step waiting
                    // inside that box can only end once it closes.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    WPsSelFrm frm = Application.OpenForms.OfType<WPsSelFrm>().FirstOrDefault(f => f.Visible);
                    if (box != null)
                    {
                        Messages.Add((String)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                    else if (frm == null || busy) return;
                    else if (next < steps.Length && failure == null)
                    {
                        Action<WPsSelFrm> step = steps[next++];
                        busy = true;
                        // BeginInvoke lets the tick return before the step runs, so a message box
                        // the step opens runs its own loop and later ticks can still reach and
                        // close it.
                        frm.BeginInvoke((Action)(() =>
                        {
                            // A failing step cancels the dialog so that the call returns and Pick
                            // can rethrow the failure.
                            try { step(frm); }
                            catch (Exception x) { failure = x; frm.DialogResult = DialogResult.Cancel; }
                            busy = false;
                        }));
                    }
                    else if (++idle > 50)
                    {
                        failure = failure ?? new TimeoutException("the picker stayed open");
                        frm.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                Object result = call();
                // ExceptionDispatchInfo keeps the step's own stack trace when rethrowing.
                if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
                return (String)result;
            }
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
        public static void Click(Form form, String buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }
        public static void DoubleClick(Control control)
        {
            // Calls the protected OnDoubleClick so the DoubleClick handlers run without a mouse.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new Object[] { EventArgs.Empty });
        }
        /// <summary>The strip of the tools bar, which holds the item "bbiNew".</summary>
        public static ToolStrip Tools(Form form)
        {
            return Controls(form).OfType<ToolStrip>().Single(s => s.Items.ContainsKey("bbiNew"));
        }
        public static Object[] Texts(TreeNodeCollection nodes)
        {
            // Only the given level's nodes, not their children, each as its WPDescr cell.
            return nodes.Cast<TreeListNode>().Select(n => n["WPDescr"]).ToArray();
        }
    }

    /// <summary>
    /// The sample WBS, copied for each project, opened by the start program's host.
    /// </summary>
    internal static class Sample
    {
        public static Guid Id(int n)
        {
            // n is padded to the twelve digits of the last group, so Id(101) gives
            // 5f1c0a2e-0000-4000-8000-000000000101; n must be from 0 to 999999999999.
            return new Guid("5f1c0a2e-0000-4000-8000-" + n.ToString("D12"));
        }
        public static HostProject Project(out String file)
        {
            file = Path.GetTempFileName();
            // The copy overwrites the empty file that GetTempFileName creates, so each project
            // saves into its own file and never into the sample.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-wbs.xml"), file, true);
            return new HostProject(file);
        }
        public static HostProject Project()
        {
            String file;
            return Project(out file);
        }
        public static Func<Object> Select(WBSIntfc intfc, WBSSelMode mode, Boolean multi = false, Boolean none = false, Object cur = null)
        {
            // Deferred so that Pick can start its timer before the dialog opens; a null cur
            // becomes an empty string, and any other value its ToString.
            return () => intfc.IntfcExec(ProjMdtrActions.pmaWBSSelect, new WBSSelectionPrms { SelMode = mode, MultiSelect = multi, NoneVisible = none, CurWPGID = cur?.ToString() ?? "" });
        }
        /// <summary>Adds a work package to the project's WBS behind the picker's back.</summary>
        public static Guid AddPackage(IProjectDomainExt proj)
        {
            Guid id = Guid.NewGuid();
            // The row goes straight into the in-memory table, with the root id and the type EX01,
            // which IsWIRow accepts.
            proj.WBS.Rows.Add(id, proj.Services.ProjectsHostServices.WBSRootGID, "EX01", 9, "Πρόσθετη", "m");
            return id;
        }
    }

    /// <summary>
    /// The start program's host, recording what the picker asks of it.
    /// </summary>
    internal class RecordingHost : IProjectDomainExt
    {
        private readonly HostProject m_Host = Sample.Project();
        public List<Tuple<ProjMdtrActions, Object>> Calls = new List<Tuple<ProjMdtrActions, Object>>();

        public Guid OperationId { get { return m_Host.OperationId; } }
        public Guid ProjGID { get { return m_Host.ProjGID; } }
        public DataTable WBS { get { return m_Host.WBS; } }
        public DataTable WBSSubset { get { return m_Host.WBSSubset; } }
        public ProjectServices Services { get { return m_Host.Services; } }
        public Object MdtrExec(ProjMdtrActions action, Object prms)
        {
            // Logged before forwarding, so a call that throws is still recorded.
            Calls.Add(Tuple.Create(action, prms));
            return m_Host.MdtrExec(action, prms);
        }
    }
}
