/*
 * Defines the work-package selection form that WBSIntfc uses for rebar selection under the two
 * license checks. It narrows the tree with an ObjType filter, hides the first toolbar and the
 * code, id, price and unit columns, and accepts only a focused node that has no children.
 */
using System.Resources;

using DevExpress.XtraTreeList.Nodes;

using ILVSLib;

namespace exnWBS
{
    public class ampRebarElmntWBSSelectFrm : WPsSelFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override string WBSFilter
        {
            get
            {
                // The filter is the host module name with "02" appended; for module "X" it reads
                // ObjType = ('X02').
                return "ObjType = ('" + Proj.Services.ProjectsHostServices.Module + "02')";
            }
        }
        public ampRebarElmntWBSSelectFrm()
        {
            InitializeComponent();
        }
        public ampRebarElmntWBSSelectFrm
                            ( exnLib.IProjectDomainExt      proj
                            )
            : base(proj)
        {
            InitializeComponent();

            bmWPs.Bars[0].Visible = false;
        }
        public override void SetControlsLayoutVersion()
        {
            base.SetControlsLayoutVersion();
            // These are set after the base call so they replace the base form's layout versions.
            FrmLayoutVersion = "4E3E3309-FDAC-4015-A7D2-D4530908CA9F";
            tlWPs.OptionsLayout.LayoutVersion = "92A0D75A-3D6E-4DBF-9B5F-B953505D614D";
        }

        protected override void FixColmnsVisibility()
        {
            base.FixColmnsVisibility();

            ilLIB.SetColumnVisibility(tlcWPCode, false);
            ilLIB.SetColumnVisibility(tlcWPId, false);
            ilLIB.SetColumnVisibility(tlcWPPrice, false);
            ilLIB.SetColumnVisibility(tlcWPUnit, false);
        }
        /// <summary>
        /// A group node (one with children) or no focused node leaves m_Selection empty, which
        /// shows the message and returns false so the selection is refused.
        /// </summary>
        protected override bool SetSelection()
        {
            m_Selection = "";

            if (tlWPs.FocusedNode != null && !tlWPs.FocusedNode.HasChildren)
                m_Selection = tlWPs.FocusedNode[tlWPs.KeyFieldName].ToString();

            if( m_Selection == "" )
            {
                ilLIB.MsgBoxRsrc("NoGroupSelected", false);
                return false;
            }
            return true;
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
            this.tlWPs.Size = new System.Drawing.Size(800, 378);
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
            // sbSelectNone
            // 
            this.sbSelectNone.Location = new System.Drawing.Point(636, 8);
            // 
            // sbSelect
            // 
            this.sbSelect.Location = new System.Drawing.Point(555, 8);
            // 
            // sbCancel
            // 
            this.sbCancel.Location = new System.Drawing.Point(717, 8);
            // 
            // tlcWPDescr
            // 
            this.tlcWPDescr.OptionsColumn.AllowSort = false;
            // 
            // tlcObjPos
            // 
            this.tlcObjPos.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcObjPos.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // ttcCommon
            // 
            this.ttcCommon.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.ttcCommon.Appearance.Options.UseFont = true;
            // 
            // ampRebarElmntWBSSelectFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "ampRebarElmntWBSSelectFrm";
            this.Text = "ampRebarElmntWBSSelectFrm";
            ((System.ComponentModel.ISupportInitialize)(this.tlWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmWPs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
