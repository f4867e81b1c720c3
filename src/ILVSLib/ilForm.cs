using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;

namespace ILVSLib
{
    /// <summary>
    /// Base of the forms: operation id, tooltips, saved layouts and the tree context menu.
    /// </summary>
    public class ilForm : Form
    {
        protected ToolTipController ttcCommon;

        /// <summary>The layout that the form had before its saved layout was restored.</summary>
        internal String DefaultLayout;

        public ilForm()
        {
            ttcCommon = new ToolTipController();
        }
        public ilForm(Guid operationId) : this()
        {
            OperationId = operationId;
        }

        public Guid OperationId { get; set; }
        public String FrmLayoutVersion { get; set; } = "";

        public virtual void FrmClosing()
        {
        }
        public virtual void SetControlsLayoutVersion()
        {
        }
        public virtual void ExportFormToXLS(String XLSFilename)
        {
            ilLIB.ExportFormControls(XLSFilename, this, null);
        }

        protected virtual void FixColmnsVisibility()
        {
        }
        protected virtual void HandleDXItemOnClick(Object sender, EventArgs args)
        {
            if ((sender as ToolStripItem)?.Name == "ResetLayout" && DefaultLayout != null)
                ilLIB.ApplyLayout(this, DefaultLayout);
        }

        /// <summary>
        /// Adds a named item, captioned from the resources, to the tree's context menu.
        /// </summary>
        protected void PrepareDXPopupMenuItem(TreeList treeList, String itemName)
        {
            if (treeList.ContextMenuStrip == null) treeList.ContextMenuStrip = new ContextMenuStrip();
            treeList.ContextMenuStrip.Items.Add(new ToolStripMenuItem(ilLIB.RsrcText(itemName), null, HandleDXItemOnClick) { Name = itemName });
        }

        /// <summary>
        /// Gives the bar manager an image list when it has none, and turns item hints that are
        /// resource keys into their text.
        /// </summary>
        protected void PrepareControls(BarManager barManager)
        {
            if (barManager.Images == null) barManager.Images = new ImageList();
            foreach (BarItem item in barManager.Items)
            {
                String text = item.Hint == null ? null : ilLIB.RsrcText(item.Hint);
                if (text != null) item.Hint = text;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            FrmClosing();
        }
    }
}
