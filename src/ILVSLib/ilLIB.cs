/*
 * Gathers shared UI helpers: the action codes and flags passed between host and plug-in, resource
 * text and message boxes, a token-string writer, layout persistence and .xls export. Saving and
 * restoring a layout both call the form's SetControlsLayoutVersion first and share one text
 * format, which CaptureLayout writes and ApplyLayout reads. RestoreControlLayout keeps the
 * pre-restore layout in DefaultLayout so that ilForm's reset item can return to it. Layout and
 * export both find the form's trees through TreeLists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ILVSLib
{
    public enum ProjMdtrActions
    {
        pmaWBSSelect,
        pmaWBSHyperlinkGet,
        pmaWBSHyperlinkSet,
        eExecProjectManageWPUIAction
    }

    /// <summary>
    /// Data of a FocusNode notification: the package to focus.
    /// </summary>
    public class pncFocusNodeInfo
    {
        public Guid WPId { get; set; }
    }

    public static class AppSpec
    {
        public static class Flags
        {
            /// <summary>The pickers' title; empty keeps the form's own.</summary>
            public static String SelectWBSItemsText { get; set; } = "";
            public static Boolean HideWPsEditInselection { get; set; }
        }
    }

    public static class ilUIUtils
    {
        public static void AssignDataSource(TreeList treeList, Object dataSource)
        {
            treeList.DataSource = dataSource;
        }
    }

    public static class ilLIB
    {
        public static class AppFlags
        {
            public static Boolean ShowWPCode { get; set; } = true;
            public static Boolean ShowWPId { get; set; }
        }

        private static readonly ResourceManager s_Rsrc = new ResourceManager("exnWBS.ILVSLib.ilVSRsrc", typeof(ilLIB).Assembly);

        /// <summary>The resource text of key, or null when there is none.</summary>
        internal static String RsrcText(String key)
        {
            return s_Rsrc.GetString(key);
        }

        public static void MsgBoxRsrc(String key, Boolean isWarning)
        {
            MessageBox.Show(RsrcText(key) ?? key, Application.ProductName, MessageBoxButtons.OK, isWarning ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        public static void SetColumnVisibility(TreeListColumn column, Boolean visible)
        {
            column.Visible = visible;
        }

        /// <summary>
        /// Sets name=value in a token string such as "a=1;b=2", in place of an earlier value of
        /// that name, or at its end.
        /// </summary>
        public static String WriteToken(String name, String tokens, String value, String separator)
        {
            // Example: name "b", tokens "a=1;b=2", value "5" and separator ";" give "a=1;b=5";
            // name "c" gives "a=1;b=2;c=5", and null tokens give just "c=5"; empty entries are
            // dropped, so ";;" collapses to one separator.
            List<String> list = (tokens ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Names are compared after trimming, and only the first entry of that name is
            // replaced; later duplicates stay as they are.
            int at = list.FindIndex(t => t.Split('=')[0].Trim() == name);
            if (at < 0) list.Add(name + "=" + value);
            else list[at] = name + "=" + value;
            return String.Join(separator, list);
        }

        #region Layout
        private static String LayoutFile(Form form, String key)
        {
            // One file per form name and key, in an exnWBS folder under the user's application
            // data folder, for example "frmWBS.Select.layout".
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "exnWBS", form.Name + "." + key + ".layout");
        }

        /// <summary>
        /// Stores the form's size and its trees' columns, stamped with the layout versions. The
        /// bars' layout is not stored.
        /// </summary>
        public static void SaveControlLayout(ilForm form, String key, BarManager barManager)
        {
            // The versions are set before capture so that the file carries the stamps
            // RestoreControlLayout will compare against.
            form.SetControlsLayoutVersion();
            String file = LayoutFile(form, key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, CaptureLayout(form));
        }

        /// <summary>
        /// Restores what SaveControlLayout stored; a part whose version stamp differs keeps its
        /// default.
        /// </summary>
        public static void RestoreControlLayout(ilForm form, String key)
        {
            form.SetControlsLayoutVersion();
            // The default is captured only once and before the saved layout is applied; taken
            // afterwards, it would hold the saved layout and a reset would change nothing.
            if (form.DefaultLayout == null) form.DefaultLayout = CaptureLayout(form);
            String file = LayoutFile(form, key);
            if (File.Exists(file)) ApplyLayout(form, File.ReadAllText(file));
        }

        // The first line is "form version|width|height", then a line per tree:
        // "tree name|tree version|column,width,visible index;...".
        internal static String CaptureLayout(ilForm form)
        {
            // Example first line: "2|800|600" for form version "2" at 800 by 600 pixels; a tree
            // line might be "tlWBS|1|colDescr,200,0;colUnit,60,-1", where -1 marks a hidden
            // column.
            List<String> lines = new List<String> { String.Join("|", form.FrmLayoutVersion, form.Width, form.Height) };
            foreach (TreeList tree in TreeLists(form))
                lines.Add(String.Join("|", tree.Name, tree.OptionsLayout.LayoutVersion,
                                       String.Join(";", tree.Columns.Select(c => c.Name + "," + c.Width + "," + c.VisibleIndex))));
            return String.Join("\n", lines);
        }

        internal static void ApplyLayout(ilForm form, String layout)
        {
            String[] lines = layout.Split('\n');
            String[] frm = lines[0].Split('|');
            // Only the size depends on the form's stamp; each tree is checked against its own
            // stamp below, so a changed tree version discards just that tree's columns.
            if (frm[0] == form.FrmLayoutVersion) form.Size = new Size(int.Parse(frm[1]), int.Parse(frm[2]));
            foreach (String line in lines.Skip(1))
            {
                String[] part = line.Split('|');
                // Saved trees are matched by Name; one that no longer exists, or whose version
                // stamp has changed, is skipped.
                TreeList tree = TreeLists(form).FirstOrDefault(t => t.Name == part[0]);
                if (tree == null || part[1] != tree.OptionsLayout.LayoutVersion) continue;
                foreach (String[] col in part[2].Split(';').Select(c => c.Split(',')))
                {
                    TreeListColumn column = tree.Columns.FirstOrDefault(c => c.Name == col[0]);
                    if (column == null) continue;
                    column.Width = int.Parse(col[1]);
                    column.VisibleIndex = int.Parse(col[2]);
                }
            }
        }
        #endregion

        #region Export
        /// <summary>
        /// Writes each tree of the form to a sheet of an .xls file: the visible column captions,
        /// then a row per node in tree order.
        /// </summary>
        public static void ExportFormControls(String fileName, Form form, BarManager barManager)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            foreach (TreeList tree in TreeLists(form))
            {
                ISheet sheet = book.CreateSheet(tree.Name);
                // Hidden columns are left out, and the rest are written in on-screen order.
                TreeListColumn[] columns = tree.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray();
                IRow header = sheet.CreateRow(0);
                for (int i = 0; i < columns.Length; i++) header.CreateCell(i).SetCellValue(columns[i].Caption);
                foreach (TreeListNode node in Nodes(tree.Nodes))
                {
                    // The header is row 0, so LastRowNum + 1 puts the first node on row 1 and each
                    // later node on the next row.
                    IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        Object value = node.GetValue(columns[i]);
                        // Only decimal, int and double become numeric cells; any other value, a
                        // date or a long included, is written as text, and null or DBNull becomes
                        // an empty string.
                        if (value is decimal || value is int || value is double) row.CreateCell(i).SetCellValue(Convert.ToDouble(value));
                        else row.CreateCell(i).SetCellValue(Convert.ToString(value));
                    }
                }
            }
            using (FileStream stream = File.Create(fileName)) book.Write(stream);
        }
        #endregion

        /// <summary>
        /// Depth-first over all child controls, so trees inside panels or splitters are found as
        /// well, in Controls order.
        /// </summary>
        private static IEnumerable<TreeList> TreeLists(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TreeList) yield return (TreeList)control;
                foreach (TreeList tree in TreeLists(control)) yield return tree;
            }
        }

        /// <summary>
        /// Pre-order: each node comes before its children, collapsed or not, which matches the
        /// tree's order from top to bottom.
        /// </summary>
        private static IEnumerable<TreeListNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                foreach (TreeListNode child in Nodes(node.Nodes)) yield return child;
            }
        }
    }
}
