/*
 * Defines a work-package selection form that adds a browser pane under the tree, showing the
 * focused row's stored WPUIText converted to HTML. Focus changes go through DoFocusedNode, which
 * looks the row up in the project's WBS subset by WPGID and passes the result to UpdateBrowser.
 * Nodes that are work packages with an empty unit count as text nodes: they get no image. The IsWP
 * override excludes work packages whose unit is an empty string. The constructor wires the focus
 * event, hides the Tools bar and puts the Select button in place of the hidden Select None button.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using exnLib;

using ILVSLib;

namespace exnWBS
{
    public class mumWPsSelFrm : WPsSelFrm
    {
        private WebBrowser wbWBS;
        private SplitterControl splitterControl1;
        private System.ComponentModel.IContainer components = null;

        public mumWPsSelFrm()
        {
            InitializeComponent();
        }
        public mumWPsSelFrm
                         ( IProjectDomainExt proj
                         )
            : base(proj)
        {
            InitializeComponent();
            tlWPs.FocusedNodeChanged += tlWPs_FocusedNodeChanged;

            bmWPs.Bars["Tools"].Visible = false;
            // Right after navigating, the document may not exist yet; UpdateBrowser then falls
            // back to setting DocumentText.
            wbWBS.Navigate("about:blank");
            UpdateBrowser(null);
            // Select takes the position of Select None, which is hidden next.
            sbSelect.Location = new Point(sbSelectNone.Location.X, sbSelectNone.Location.Y);
            sbSelectNone.Visible = false;
        }
        public override void SetControlsLayoutVersion()
        {
            base.SetControlsLayoutVersion();
            FrmLayoutVersion = "68E7C244-FD82-44BC-B817-535B0172295F";
            tlWPs.OptionsLayout.LayoutVersion = "918F05C2-D07D-4FB8-A3FE-8E14643867E2";
        }
        /// <summary>
        /// Calls base.IsWP directly, so the IsWP override below does not affect this test; a null
        /// unit counts here as text.
        /// </summary>
        private bool IsTextNode(TreeListNode node)
        {
            if (base.IsWP(node) == true)
            {
                object oUnit = node.GetValue(tlcWPUnit);
                return oUnit == null || string.IsNullOrEmpty(oUnit.ToString());
            }
            else return false;
        }

        /// <summary>
        /// An image index of -1 leaves text nodes without an icon.
        /// </summary>
        protected override int GetNodeImage(TreeListNode node)
        {
            if (IsTextNode(node)) return -1;
            else return base.GetNodeImage(node);
        }
        private void UpdateBrowser
                            ( string                htmlSource
                            )
        {
            // Empty input is replaced with the converter's output for an empty byte array at
            // position "0", so the pane still shows its standard empty page.
            if (string.IsNullOrEmpty(htmlSource))
                htmlSource = mum.mumUtils.Convert_TextLongXML2HTML(ILStandardLIB.ilStandardLIB.ByteArrToStr(new byte[0]), "0");

            // With no document yet the page is set through DocumentText; otherwise OpenNew and
            // Write replace the current page in place.
            if(wbWBS.Document == null)
            {
                wbWBS.DocumentText = htmlSource;
            }
            else
            {
                wbWBS.Document.OpenNew(true);
                wbWBS.Document.Write(htmlSource);

            }
        }
        private void DoFocusedNode
                            ( TreeListNode          node
                            )
        {
            if( node == null )
                UpdateBrowser(null);
            else
            {
                object oGID = node.GetValue("WPGID");
                // Only the first matching row is read; WPUIText holds bytes that are turned into a
                // string and then into HTML, using the row's ObjPos.
                DataRow[] r = Proj.WBSSubset.Select(string.Format("WPGID = '{0}'", oGID));

                if (r[0]["WPUIText"] != System.DBNull.Value)
                    UpdateBrowser(mum.mumUtils.Convert_TextLongXML2HTML(ILStandardLIB.ilStandardLIB.ByteArrToStr((byte[])r[0]["WPUIText"]),
                                                     r[0]["ObjPos"].ToString()));
                else
                    UpdateBrowser(null);
            }
        }
        private void tlWPs_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            DoFocusedNode(e.Node);
        }
        /// <summary>
        /// A work package with an empty-string unit is treated as not a work package; a null unit
        /// still passes.
        /// </summary>
        protected override bool IsWP(TreeListNode node)
        {
            if (base.IsWP(node) == true)
            {
                object oUnit = node.GetValue(tlcWPUnit);
                return oUnit == null || !string.IsNullOrEmpty(oUnit.ToString());
            }
            else return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wbWBS = new System.Windows.Forms.WebBrowser();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.tlWPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmWPs)).BeginInit();
            this.SuspendLayout();
            // 
            // tlWPs
            // 
            this.tlWPs.Location = new System.Drawing.Point(0, 29);
            this.tlWPs.OptionsBehavior.Editable = false;
            this.tlWPs.OptionsSelection.InvertSelection = true;
            this.tlWPs.OptionsSelection.UseIndicatorForSelection = true;
            this.tlWPs.Size = new System.Drawing.Size(707, 251);
            // 
            // bar1
            // 
            this.bar1.DockRow = 0;
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            // 
            // tlcObjType
            // 
            this.tlcObjType.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcObjType.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // ttcCommon
            // 
            this.ttcCommon.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ttcCommon.Appearance.Options.UseFont = true;
            // 
            // wbWBS
            // 
            this.wbWBS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.wbWBS.Location = new System.Drawing.Point(0, 285);
            this.wbWBS.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbWBS.Name = "wbWBS";
            this.wbWBS.Size = new System.Drawing.Size(707, 114);
            this.wbWBS.TabIndex = 8;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl1.Location = new System.Drawing.Point(0, 280);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(707, 5);
            this.splitterControl1.TabIndex = 9;
            this.splitterControl1.TabStop = false;
            // 
            // mumWPsSelFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(707, 442);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.wbWBS);
            this.Name = "mumWPsSelFrm";
            this.Controls.SetChildIndex(this.wbWBS, 0);
            this.Controls.SetChildIndex(this.splitterControl1, 0);
            this.Controls.SetChildIndex(this.tlWPs, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tlWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmWPs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
