/*
 * Runs one WBS plug-in action from the command line against a project built from a file, then
 * prints what the action returns. HostProject plays the host side. It loads the file's WBS as the
 * first data table from ProjectServices. Its MdtrExec answers only the manage-work-package action,
 * by appending a package row and sending WBSUIChanged under its ProjGID. Main checks the arguments
 * and builds a WBSIntfc over a new MediatorBase and HostProject. It then maps the verb select,
 * link-get or link-set to the matching ProjMdtrActions value and parameter object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using exnLib;
using exnMediatorLib;
using exnMediatorLib.ParameterClasses;
using exnWBS;
using HostServices;
using ILVSLib;
using ILVSLib.Notifications;

namespace WBSHost
{
    /// <summary>
    /// The host's part: a project over a WBS file, handed to the plug-in.
    /// </summary>
    public class HostProject : IProjectDomainExt
    {
        public HostProject(String fileName)
        {
            Services = new ProjectServices(fileName);
            WBS = Services.LoadData(OperationId, null, new[] { DataItem.Tables }, null, new Object[] { new WBSLoadParams() }, ObjectUseMode.Edit, null).Tables[0];
        }

        public Guid OperationId { get; } = Guid.NewGuid();
        /// <summary>
        /// Doubles as the notification group: only clients registered under this id receive the
        /// WBSUIChanged message that MdtrExec sends.
        /// </summary>
        public Guid ProjGID { get; } = Guid.NewGuid();
        public DataTable WBS { get; }
        public DataTable WBSSubset { get { return WBS; } }
        public ProjectServices Services { get; }

        /// <summary>
        /// A plain stand-in of the host's package manager: ManageWP adds one new work package at
        /// the top of the WBS and reports the change.
        /// </summary>
        public Object MdtrExec(ProjMdtrActions action, Object prms)
        {
            if (action != ProjMdtrActions.eExecProjectManageWPUIAction) return null;
            DataRow row = WBS.NewRow();
            row["WPGID"] = Guid.NewGuid();
            row["ObjParentGID"] = Services.ProjectsHostServices.WBSRootGID;
            // A module code followed by "01" is what IsWIRow treats as a work package.
            row["ObjType"] = Services.ProjectsHostServices.Module + "01";
            // Places the new package after all others: with a largest ObjPos of 7 it gets 8.
            row["ObjPos"] = (int)WBS.Compute("MAX(ObjPos)", "") + 1;
            row["WPDescr"] = "Νέα εργασία";
            row["WPUnit"] = "τεμ";
            WBS.Rows.Add(row);
            NotificationsManager.SendProjectNotification(ProjGID, new ProjectViewNotificationMessage { ProjId = ProjGID, Code = ProjectViewNotificationCode.WBSUIChanged });
            return null;
        }
    }

    public static class Program
    {
        private static readonly Dictionary<String, WBSSelMode> s_Modes = new Dictionary<String, WBSSelMode>
        {
            { "2d", WBSSelMode.WBSSel2d }, { "rebars", WBSSelMode.WBSSelRebars }, { "mum", WBSSelMode.WBSSelMuM }, { "ifc", WBSSelMode.WBSSelIfc }
        };

        [STAThread]
        public static int Main(String[] args)
        {
            // && binds tighter than ||, so the test reads: at least three arguments, plus a known
            // mode for select, nothing more for link-get, and a fourth argument, the URL, for
            // link-set; "FILE link-set GUID" prints the usage and exits with 2.
            if (args.Length < 3 || !(args[1] == "select" && s_Modes.ContainsKey(args[2]) || args[1] == "link-get" || args[1] == "link-set" && args.Length > 3))
            {
                Console.Error.WriteLine("WBSHost FILE select 2d|rebars|mum|ifc [multi] [none] [cur=GUID]\nWBSHost FILE link-get GUID\nWBSHost FILE link-set GUID URL");
                return 2;
            }
            WBSIntfc intfc = new WBSIntfc(new MediatorBase(), new HostProject(args[0]));
            Object result;
            // Flags may stand anywhere in the arguments; only the first "cur=" value counts, and
            // without one CurWPGID is empty; the link verbs parse args[2] with Guid.Parse, which
            // throws on text that is no GUID.
            if (args[1] == "select")
                result = intfc.IntfcExec(ProjMdtrActions.pmaWBSSelect, new WBSSelectionPrms
                {
                    SelMode = s_Modes[args[2]],
                    MultiSelect = args.Contains("multi"),
                    NoneVisible = args.Contains("none"),
                    CurWPGID = args.Where(a => a.StartsWith("cur=")).Select(a => a.Substring(4)).FirstOrDefault() ?? ""
                });
            else if (args[1] == "link-get")
                result = intfc.IntfcExec(ProjMdtrActions.pmaWBSHyperlinkGet, Guid.Parse(args[2]));
            else
                result = intfc.IntfcExec(ProjMdtrActions.pmaWBSHyperlinkSet, new HyperlinkPrms { Id = Guid.Parse(args[2]), Hyperlink = args[3] });
            Console.WriteLine(result ?? "(null)");
            return 0;
        }
    }
}
