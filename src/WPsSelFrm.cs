/*
 * Shows a project's work breakdown tree in a modal dialog and returns the work items the user
 * picks as a string. A caller uses GetWPs, which stores the item to focus, the selection mode and
 * whether the clear button shows, and then opens the dialog. Load binds the tree and its images,
 * Shown focuses the stored item, and the select and clear buttons set DialogResult, which GetWPs
 * turns into its return value. Project notifications either rebuild the tree at once or set
 * m_Refresh so that Shown or the edit action rebuilds it later. Derived forms can narrow the rows
 * through WBSFilter and change what counts as selectable through IsWP and GetNodeImage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using ILVSLib;
using ILVSLib.Datastores;
using ILVSLib.Notifications;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using ILStandardLIB;
using Licensing;

using exnLib;
using exnMediatorLib;
using HostServices;

namespace exnWBS
{
    public class WPsSelFrm : ILVSLib.ilForm, INotificationClient
		{
		#region Interface implementation
			public Guid NtfctnClientId { get {return Guid.Empty;} }
			/// <summary>
			/// Notifications are grouped by the project's GID, so this client only hears about its
			/// own project.
			/// </summary>
			public Guid NtfctnGroupId  { get {return Proj.ProjGID;} }
			public NotificationClientClass NtfctnClass { get { return NotificationClientClass.ProjectBasedClient; } }
        #endregion

        #region IUICMender implementation
        /// <summary>
        /// Runs at the end of every RefreshTree, so the code and id columns follow the current app
        /// flags after each rebind.
        /// </summary>
        protected override void FixColmnsVisibility()
        {
            ilLIB.SetColumnVisibility(tlcWPCode, ilLIB.AppFlags.ShowWPCode);
            ilLIB.SetColumnVisibility(tlcWPId, ilLIB.AppFlags.ShowWPId);
        }
        #endregion

        #region Properties
            protected IProjectDomainExt Proj { get; set; }
            /// <summary>
            /// RefreshTree uses this as the DataView RowFilter; derived forms override it to narrow
            /// the rows shown.
            /// </summary>
            protected virtual String WBSFilter { get { return String.Empty; } }
        #endregion

        #region Private Members
            /// <summary>
            /// Filled once in Load in a fixed order: plain work item, then the bzprc item, product
            /// and structure images. GetNodeImage indexes this list by WIType.
            /// </summary>
            List<Int32>     m_WPImageIDs = new List<int>();
            Int32                   m_GroupImageId = -1;
            /// <summary>
            /// Set by HandleNotification while the form is hidden, cleared at the start of
            /// RefreshTree, and checked in Shown and after the edit action.
            /// </summary>
            Boolean                 m_Refresh = false;
            Boolean                 m_NoneVisible = false;
            Boolean                 m_MultiSelect = false;
            Boolean                 m_IsFirstLoad = true;
            /// <summary>
            /// Key of the node that Shown focuses, as a GUID string; an empty value skips focusing.
            /// </summary>
            String                  m_CurWPGID = String.Empty;
        /// <summary>
        /// Semicolon-joined key list built by SetSelection and returned by GetWPs on OK.
        /// </summary>
        protected String            m_Selection = "";
    	#endregion

        #region Constructor, Init etc
        /// <summary>
        /// Leaves Proj null, so Load returns early and nothing is bound.
        /// </summary>
        public WPsSelFrm()
            {
					InitializeComponent();
				}

            public WPsSelFrm(IProjectDomainExt proj) : base(proj == null ? Guid.Empty : proj.OperationId)
            {
					InitializeComponent();
                // With no project the form neither registers for notifications nor runs Init.
                if (proj==null)                                                     return;
                Proj = proj;
        				// Proj is assigned first because NtfctnGroupId reads Proj.ProjGID.
        				ILVSLib.Notifications.NotificationsManager.AddNotificationClient(this);          // Add this to the notification receivers list
                Init();
            }

					public override void FrmClosing()
        {
        }

        /// <summary>
        /// Hides the helper columns that drive selection, sorting and images from the customization
        /// form, and hooks the image and double-click handlers.
        /// </summary>
        private void Init()
        {
                PrepareDXPopupMenuItem(tlWPs, "ResetLayout");
                tlcObjType.OptionsColumn.ShowInCustomizationForm = false;
                tlcObjPos.OptionsColumn.ShowInCustomizationForm = false;
                tlcWIType.OptionsColumn.ShowInCustomizationForm = false;
                tlWPs.GetSelectImage += new GetSelectImageEventHandler(tlWPs_GetSelectImage);
                tlWPs.DoubleClick += new EventHandler(tlWPs_DoubleClick);
            }

					public override void SetControlsLayoutVersion()
					{
					//	 This is useful when we trying to load an old control layout version
						base.SetControlsLayoutVersion();

						FrmLayoutVersion				= "E0451E6B-67EE-405D-A607-44FD8F33E39E";
						tlWPs.OptionsLayout.LayoutVersion	= "907C94CC-A627-414B-A551-80FF93C1AC46";
					}
        #endregion

                #region WPSel Availability
        /// <summary>
        /// Returns the empty string on Cancel or close, the joined keys on OK, and the Guid.Empty
        /// string on No. For example, selecting items A and B and pressing Select gives "A;B".
        /// </summary>
        public String GetWPs(String curWPGID, Boolean multiSelect, Boolean noneVisible)
           {
           	String selection = String.Empty;
            m_CurWPGID = curWPGID;
            m_MultiSelect = multiSelect; m_NoneVisible = noneVisible;
            m_Selection = "";
            // Clears any selection left from an earlier call on this same form instance.
            tlWPs.Selection.Clear();
            // Blocks until a button or close sets DialogResult.
            var dialogResult = ShowDialog();
            if (dialogResult == DialogResult.OK)
					       selection = m_Selection;
            else if (dialogResult == DialogResult.No)	               // No is for nothing selected case!
					       {
					       selection = Guid.Empty.ToString();    // This is a way to return guid zero up to exnWBSRTE
                                                                       // Will be ignored by others!
					       }
                return selection;
        }

                public override void ExportFormToXLS(String XLSFilename)
                    {
                    ilLIB.ExportFormControls(XLSFilename, this, bmWPs);
                    }
                #endregion

        #region Refresh UI
        /// <summary>
        /// Clears m_Refresh first. It then detaches the old data and clears the nodes before
        /// rebinding, so the key, parent and root settings apply to the fresh view. Rows whose
        /// ObjParentGID equals the WBS root GID become top-level nodes.
        /// </summary>
        private void RefreshTree()
        {
            m_Refresh = false;
            Cursor currCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
					      tlWPs.BeginUpdate();
                ilUIUtils.AssignDataSource(tlWPs, null);
					      tlWPs.ClearNodes();
					      tlWPs.KeyFieldName      = "WPGID";
					      tlWPs.ParentFieldName   = "ObjParentGID";
					      tlWPs.RootValue         = Proj.Services.ProjectsHostServices.WBSRootGID;
                DataView dv = Proj.WBSSubset.AsDataView();
                dv.RowFilter = WBSFilter;
                ilUIUtils.AssignDataSource(tlWPs, dv);
					      tlWPs.ForceInitialize();
					      // The two product licences sort by description; all others sort by the
					      // hidden position column.
					      if (LicenseController
                    .LicCtrl
                    .IsAMPHYMProduct
                    || LicenseController
                    .LicCtrl
                    .IsAMPKHYMProduct)
						              tlcWPDescr.SortOrder = SortOrder.Ascending;
					      else
						              tlcObjPos.SortOrder = SortOrder.Ascending;
					      FixColmnsVisibility();
					      tlWPs.ExpandAll();
            }
            finally
            {
                // Runs even if binding throws, so updates resume and the cursor is restored.
                tlWPs.EndUpdate();
                Cursor.Current = currCursor;
            }
        }

            /// <summary>
            /// A node is a work item when its ObjType text passes IsWIRow; group rows fail and
            /// can't be selected.
            /// </summary>
            protected virtual Boolean IsWP(TreeListNode node)
                {
                return node.GetValue(tlcObjType).ToString().IsWIRow();
                }

            /// <summary>
            /// In single-select mode only the focused node counts; in multi-select mode every
            /// selected node counts. Groups are skipped, so selecting group G with items A and B
            /// yields "A;B". An empty result shows a message and returns false.
            /// </summary>
            protected virtual Boolean SetSelection()
                {
                m_Selection = "";
                if (!tlWPs.OptionsSelection.MultiSelect)
                    {if ((tlWPs.FocusedNode != null) && IsWP(tlWPs.FocusedNode))	  m_Selection = tlWPs.FocusedNode[tlWPs.KeyFieldName].ToString();}
                else
                    {foreach (TreeListNode selectedNode in tlWPs.Selection)
                        if (IsWP(selectedNode))
							               {
                            String selectedNodeId = selectedNode[tlWPs.KeyFieldName].ToString();
							                  m_Selection += (m_Selection == "") ? selectedNodeId : ";" + selectedNodeId;
                                            }
						            }
                // Returning false leaves DialogResult unset, so the dialog stays open for another
                // try.
                if (m_Selection == "")
						        {
						            ilLIB.MsgBoxRsrc("NoWorkSelected", false);
						            return false;
						        }
                return true;
                }

            private void sbSelect_Click(object sender, EventArgs e)
                {
                // Setting DialogResult closes the modal form and hands OK back to GetWPs.
                if (SetSelection())    DialogResult = DialogResult.OK;
                }
                private void sbSelectNone_Click(object sender, EventArgs e)
                    {
            		  // GetWPs maps No to the Guid.Empty string rather than to an empty selection.
            		  DialogResult = DialogResult.No;	           // No is for nothing selected case!
                }
            private void tlWPs_DoubleClick(object sender, EventArgs e)
            {
                // Double-click follows the Select path, so double-clicking a group shows the
                // no-selection message.
                sbSelect_Click(null, e);
            }
                #endregion

                #region Definitions for TreeListView
                    /// <summary>
                    /// For usage in GetSelectImage of tlWPs
                    /// </summary>
                protected virtual Int32 GetNodeImage(TreeListNode node)
                    {
            		// A null node gets -1, which means no image. Work rows with a DBNull WIType
            		// get the plain image. Other rows use WIType converted with default 0 as the
            		// list index, and 10 is mapped to index 3, so WIType 2 gives the bzprc product
            		// image. Non-work rows get the group image.
            		if (node != null)
                {
				            if (node.GetValue(tlcObjType).ToString().IsWIRow())
                        {
							  Object wiType = node.GetValue(tlcWIType);
							  if (wiType == System.DBNull.Value)    
							      return m_WPImageIDs[0];
							  else
							      {
							          Int32 wtInt =  wiType.o2i(0);
							          return m_WPImageIDs[wtInt == 10 ? 3 : wtInt];			// WEB WI image is fixed to 10
							      }
                        }
				            else
					            return m_GroupImageId;
                }
						else
								return -1;
                    }
		            private void tlWPs_GetSelectImage(object sender, GetSelectImageEventArgs e)
        		        {
                      e.NodeImageIndex = GetNodeImage(e.Node);
                    }
                #endregion

        #region Form Events
        private void WPsSelFrm_Shown(object sender, System.EventArgs e)
        {
            // Catches up on a refresh that was deferred while the form was hidden, before the node
            // lookup below.
            if (m_Refresh)  RefreshTree();
						if (String.IsNullOrEmpty(m_CurWPGID))	    return;
					  // Converts the stored string to a Guid so it matches the key values; a
					  // missing node falls back to the first node.
					  TreeListNode curNode = tlWPs.FindNodeByKeyID(TypeDescriptor.GetConverter(Guid.Empty).ConvertFrom(m_CurWPGID));
					  if (curNode == null)    tlWPs.MoveFirst();
					  else                    tlWPs.SetFocusedNode(curNode);
        }

            /// <summary>
            /// For the bzprc product, the cost center is the focused group or the parent of a
            /// focused work item. Its key and child count are written as semicolon-delimited tokens
            /// into the service flags before the manage action runs through the mediator.
            /// </summary>
            private void bbiEditWPs_ItemClick(object sender, ItemClickEventArgs e)        // For BZPRC and/or Selective WPs compiling!!!
                {
                if(  LicenseController.LicCtrl.IsBzprcProduct
                     && tlWPs.FocusedNode != null
                     )
                    {
                    TreeListNode parentNode = tlWPs.FocusedNode.GetValue(tlcObjType).ToString().IsWIRow()
                                              ? tlWPs.FocusedNode.ParentNode
                                              : tlWPs.FocusedNode;
                    string flags = Proj.Services
                        .ProjectsHostServices.dsSpec.ServiceSpecificFlags;
                    flags = ilLIB.WriteToken("CostCenterId",
                                             flags,
                                             parentNode[
                                                 tlWPs.KeyFieldName].ToString(),
                                             ";");
                    flags = ilLIB.WriteToken("ItemsInCostCenter",
                                             flags,
                                             parentNode.Nodes.Count.ToString(),
                                             ";");

                    Proj.Services
                        .ProjectsHostServices.dsSpec.ServiceSpecificFlags = flags;
                    }
                        
                Proj.MdtrExec(ProjMdtrActions.eExecProjectManageWPUIAction,
                              new ProjectUIActionPrms {
        							      ActionId = ProjectUIAction.ManageWP,
        							      OperationId = this.OperationId, Proj = Proj});
                // Rebuilds only if a notification marked the tree stale while the action ran.
                if (m_Refresh)	    RefreshTree();
                }
                    /// <summary>
                    /// Focus a node with reference with its work id property
                    /// </summary>
                private void FocusNode(Object id)
                    {
                    // Only pncFocusNodeInfo payloads carry an id; any other payload becomes
                    // Guid.Empty and is ignored.
                    Guid workId = id is ILVSLib.pncFocusNodeInfo ? (id as ILVSLib.pncFocusNodeInfo).WPId : Guid.Empty;
                    if (workId == Guid.Empty)   return;
                    // A key that isn't in the tree, for example because the filter excluded it,
                    // leaves focus unchanged.
                    TreeListNode node = tlWPs.FindNodeByKeyID(workId);
                    if (node != null) {
                        tlWPs.FocusedNode = node;
                    }
                    }

        /// <summary>
        /// Acts only on project view messages for this form's project and returns true for every
        /// message.
        /// </summary>
        public bool HandleNotification(INotificationMessage message)
        {
            if (message is ProjectViewNotificationMessage)
            {
                ProjectViewNotificationMessage pvnm = message as ProjectViewNotificationMessage;  // For brewity
                if (pvnm.ProjId == Proj.ProjGID)
                switch (pvnm.Code)
                    {
                case ProjectViewNotificationCode.WBSUIChanged:
                case ProjectViewNotificationCode.ProjectChanged:
							            // A hidden form defers the costly rebuild until Shown.
							            if (Visible)	RefreshTree();                     // If I am not visible, refresh when I become active
							            else 						m_Refresh = true;   // Set flag to catch up in the visible event
							            break;
						case ProjectViewNotificationCode.FocusNode:
							            FocusNode(pvnm.Data);
						            break;
						    }	
            }
            return true;
        }
        #endregion

					private void WPsSelFrm_FormClosing(object sender, FormClosingEventArgs e)
						{
						// Saves under the same key that Load restores from.
						ilLIB.SaveControlLayout(this, "Extraxion", null);
						}

			private void WPsSelFrm_Load(object sender, EventArgs e)
					{
					// Proj is null only with the parameterless constructor.
					if (Proj == null)		return;                                                         // In Designer...
					ilLIB.RestoreControlLayout(this, "Extraxion");
					PrepareControls(bmWPs);

					// Applied on each Load so every GetWPs call can switch between single and
					// multi select.
					tlWPs.OptionsSelection.MultiSelect = m_MultiSelect;
					PrepareButtons();

					// Layout restore, PrepareControls and this call's selection mode and buttons
					// run on every Load, but the images and the rest are set up only once.
					if (!m_IsFirstLoad)	return;
					m_IsFirstLoad = false;
					tlWPs.OptionsMenu.ShowExpandCollapseItems = false;
					if (!String.IsNullOrEmpty(AppSpec.Flags.SelectWBSItemsText))	this.Text = AppSpec.Flags.SelectWBSItemsText;
					#region Prepare images
					ImageList theList = bmWPs.Images as ImageList;
                    // The key lookups that follow depend on these names loading into the bar
                    // manager's image list.
                    ilStandardLIB.RsrcMngr.LoadImages(theList, "WorkItem_16;GroupItem_16;bzprcITEM16;bzprcPROD16;bzprcSTRUC16");
					m_WPImageIDs.Add(theList.Images.IndexOfKey("WorkItem_16"));
					m_WPImageIDs.Add(theList.Images.IndexOfKey("bzprcITEM16"));
					m_WPImageIDs.Add(theList.Images.IndexOfKey("bzprcPROD16"));
					m_WPImageIDs.Add(theList.Images.IndexOfKey("bzprcSTRUC16"));
					m_GroupImageId = theList.Images.IndexOfKey("GroupItem_16");
					tlWPs.SelectImageList = bmWPs.Images;
					#endregion
					bbiNew.Visibility                   = AppSpec.Flags.HideWPsEditInselection ? BarItemVisibility.Never : BarItemVisibility.Always;
					// The first fill of the tree. Later fills come from notifications, popup items
					// and the edit action.
					RefreshTree();
					}

                /// <summary>
                /// Buttons are right-aligned from the form width. If Width is 723 and the panel is
                /// 43 high, Cancel lands at x 623, y 10 and the clear button at 543. Select then
                /// takes x 543 when the clear button is hidden, or 463 when it shows.
                /// </summary>
                private void PrepareButtons()
                    {
					int cancelX = Width - sbCancel.Width - 25, buttonsY = pcWBSSel.Height - sbCancel.Height - 10;
                    sbCancel.Location = new Point(cancelX, buttonsY);
                    sbSelectNone.Location = new Point(cancelX - sbSelectNone.Width - 5, buttonsY);
                    sbSelect.Location = new Point(cancelX - sbSelect.Width - 5, buttonsY);
                    if (!m_NoneVisible)   sbSelect.Location = new Point(sbSelectNone.Location.X, sbSelectNone.Location.Y);
                    else                  sbSelect.Location = new Point(sbSelectNone.Location.X - sbSelectNone.Width - 5, sbSelectNone.Location.Y);
                    sbSelectNone.Visible = m_NoneVisible;
                    }
           	protected override void HandleDXItemOnClick(Object sender, EventArgs args)
                {
            	base.HandleDXItemOnClick(sender, args);
                // Any popup item click, such as resetting the layout, is followed by a full
                // rebuild.
                RefreshTree();
                }

			#region Windows Form Designer generated code

			    protected override void Dispose(bool disposing)
					    {
						    if (disposing && (components != null))
							    {
								    components.Dispose();
							    }
						    base.Dispose(disposing);
					    }

		        /// <summary>
		        /// Cancel is both the form's CancelButton and carries DialogResult.Cancel, so Esc
		        /// and Cancel both make GetWPs return the empty string.
		        /// </summary>
		        private void InitializeComponent()
			{
							this.components = new System.ComponentModel.Container();
							this.pcWBSSel = new DevExpress.XtraEditors.PanelControl();
							this.sbSelectNone = new DevExpress.XtraEditors.SimpleButton();
							this.sbSelect = new DevExpress.XtraEditors.SimpleButton();
							this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
							this.bmWPs = new DevExpress.XtraBars.BarManager(this.components);
							this.bar1 = new DevExpress.XtraBars.Bar();
							this.bbiNew = new DevExpress.XtraBars.BarButtonItem();
							this.bar2 = new DevExpress.XtraBars.Bar();
							this.bar3 = new DevExpress.XtraBars.Bar();
							this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
							this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
							this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
							this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
							this.tlWPs = new DevExpress.XtraTreeList.TreeList();
							this.tlcWPDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcObjType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcObjPos = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcWPUnit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcWPPrice = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcWPCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcWPId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							this.tlcWIType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
							((System.ComponentModel.ISupportInitialize)(this.pcWBSSel)).BeginInit();
							this.pcWBSSel.SuspendLayout();
							((System.ComponentModel.ISupportInitialize)(this.bmWPs)).BeginInit();
							((System.ComponentModel.ISupportInitialize)(this.tlWPs)).BeginInit();
							this.SuspendLayout();
							// 
							// ttcCommon
							// 
							this.ttcCommon.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
							this.ttcCommon.Appearance.Options.UseFont = true;
							// 
							// pcWBSSel
							// 
							this.pcWBSSel.Controls.Add(this.sbSelectNone);
							this.pcWBSSel.Controls.Add(this.sbSelect);
							this.pcWBSSel.Controls.Add(this.sbCancel);
							this.pcWBSSel.Dock = System.Windows.Forms.DockStyle.Bottom;
							this.pcWBSSel.Location = new System.Drawing.Point(0, 452);
							this.pcWBSSel.Name = "pcWBSSel";
							this.pcWBSSel.Size = new System.Drawing.Size(707, 43);
							this.pcWBSSel.TabIndex = 1;
							// 
							// sbSelectNone
							// 
							this.sbSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
							this.sbSelectNone.Location = new System.Drawing.Point(539, 14);
							this.sbSelectNone.Name = "sbSelectNone";
							this.sbSelectNone.Size = new System.Drawing.Size(75, 23);
							this.sbSelectNone.TabIndex = 2;
							this.sbSelectNone.Text = "Καθαρισμα";
							this.sbSelectNone.Click += new System.EventHandler(this.sbSelectNone_Click);
							// 
							// sbSelect
							// 
							this.sbSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
							this.sbSelect.Location = new System.Drawing.Point(458, 14);
							this.sbSelect.Name = "sbSelect";
							this.sbSelect.Size = new System.Drawing.Size(75, 23);
							this.sbSelect.TabIndex = 1;
							this.sbSelect.Text = "Επιλογή";
							this.sbSelect.Click += new System.EventHandler(this.sbSelect_Click);
							// 
							// sbCancel
							// 
							this.sbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
							this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
							this.sbCancel.Location = new System.Drawing.Point(620, 14);
							this.sbCancel.Name = "sbCancel";
							this.sbCancel.Size = new System.Drawing.Size(75, 23);
							this.sbCancel.TabIndex = 0;
							this.sbCancel.Text = "Ακύρωση";
							// 
							// bmWPs
							// 
							this.bmWPs.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.bar3});
							this.bmWPs.DockControls.Add(this.barDockControlTop);
							this.bmWPs.DockControls.Add(this.barDockControlBottom);
							this.bmWPs.DockControls.Add(this.barDockControlLeft);
							this.bmWPs.DockControls.Add(this.barDockControlRight);
							this.bmWPs.Form = this;
							this.bmWPs.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiNew});
							this.bmWPs.MainMenu = this.bar2;
							this.bmWPs.MaxItemId = 1;
							this.bmWPs.StatusBar = this.bar3;
							// 
							// bar1
							// 
							this.bar1.BarName = "Tools";
							this.bar1.DockCol = 0;
							this.bar1.DockRow = 1;
							this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
							this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiNew)});
							this.bar1.OptionsBar.AllowQuickCustomization = false;
							this.bar1.OptionsBar.DrawDragBorder = false;
							this.bar1.OptionsBar.UseWholeRow = true;
					        this.bar1.Text = "Tools";
							// 
							// bbiNew
							// 
							this.bbiNew.Caption = "Νέα εργασία";
							this.bbiNew.Hint = "h_NewWP";
							this.bbiNew.Id = 0;
							this.bbiNew.ImageOptions.ImageIndex = 0;
							this.bbiNew.Name = "bbiNew";
							this.bbiNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEditWPs_ItemClick);
							// 
							// bar2
							// 
							this.bar2.BarName = "Main menu";
							this.bar2.DockCol = 0;
							this.bar2.DockRow = 0;
							this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
							this.bar2.OptionsBar.MultiLine = true;
							this.bar2.OptionsBar.UseWholeRow = true;
					        this.bar2.Text = "Main menu";
							this.bar2.Visible = false;
							// 
							// bar3
							// 
							this.bar3.BarName = "Status bar";
							this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
							this.bar3.DockCol = 0;
							this.bar3.DockRow = 0;
							this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
							this.bar3.OptionsBar.AllowQuickCustomization = false;
							this.bar3.OptionsBar.DrawDragBorder = false;
							this.bar3.OptionsBar.UseWholeRow = true;
					        this.bar3.Text = "Status bar";
							this.bar3.Visible = false;
							// 
							// barDockControlTop
							// 
							this.barDockControlTop.CausesValidation = false;
							this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
							this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
							this.barDockControlTop.Manager = this.bmWPs;
							this.barDockControlTop.Size = new System.Drawing.Size(707, 49);
							// 
							// barDockControlBottom
							// 
							this.barDockControlBottom.CausesValidation = false;
							this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
							this.barDockControlBottom.Location = new System.Drawing.Point(0, 495);
							this.barDockControlBottom.Manager = this.bmWPs;
							this.barDockControlBottom.Size = new System.Drawing.Size(707, 23);
							// 
							// barDockControlLeft
							// 
							this.barDockControlLeft.CausesValidation = false;
							this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
							this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
							this.barDockControlLeft.Manager = this.bmWPs;
							this.barDockControlLeft.Size = new System.Drawing.Size(0, 446);
							// 
							// barDockControlRight
							// 
							this.barDockControlRight.CausesValidation = false;
							this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
							this.barDockControlRight.Location = new System.Drawing.Point(707, 49);
							this.barDockControlRight.Manager = this.bmWPs;
							this.barDockControlRight.Size = new System.Drawing.Size(0, 446);
							// 
							// tlWPs
							// 
							this.tlWPs.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcWPDescr,
            this.tlcObjType,
            this.tlcObjPos,
            this.tlcWPUnit,
            this.tlcWPPrice,
            this.tlcWPCode,
            this.tlcWPId,
            this.tlcWIType});
							this.tlWPs.Cursor = System.Windows.Forms.Cursors.Default;
							this.tlWPs.DataSource = null;
							this.tlWPs.Dock = System.Windows.Forms.DockStyle.Fill;
							this.tlWPs.KeyFieldName = "WPGID";
							this.tlWPs.Location = new System.Drawing.Point(0, 49);
							this.tlWPs.Name = "tlWPs";
							this.tlWPs.OptionsBehavior.Editable = false;
							this.tlWPs.OptionsSelection.InvertSelection = true;
							this.tlWPs.OptionsSelection.UseIndicatorForSelection = true;
							this.tlWPs.ParentFieldName = "ObjParentGID";
							this.tlWPs.Size = new System.Drawing.Size(707, 403);
							this.tlWPs.TabIndex = 7;
							// 
							// tlcWPDescr
							// 
							this.tlcWPDescr.Caption = "Περιγραφή";
							this.tlcWPDescr.FieldName = "WPDescr";
							this.tlcWPDescr.MinWidth = 33;
							this.tlcWPDescr.Name = "tlcWPDescr";
							this.tlcWPDescr.OptionsColumn.AllowSort = false;
							this.tlcWPDescr.Visible = true;
							this.tlcWPDescr.VisibleIndex = 0;
							this.tlcWPDescr.Width = 364;
							// 
							// tlcObjType
							// 
							this.tlcObjType.Caption = "ObjType";
							this.tlcObjType.FieldName = "ObjType";
							this.tlcObjType.Name = "tlcObjType";
							this.tlcObjType.OptionsColumn.ShowInCustomizationForm = false;
							this.tlcObjType.OptionsColumn.ShowInExpressionEditor = false;
							// 
							// tlcObjPos
							// 
							this.tlcObjPos.Caption = "ObjPos";
							this.tlcObjPos.FieldName = "ObjPos";
							this.tlcObjPos.Name = "tlcObjPos";
							this.tlcObjPos.OptionsColumn.ShowInCustomizationForm = false;
							this.tlcObjPos.OptionsColumn.ShowInExpressionEditor = false;
							// 
							// tlcWPUnit
							// 
							this.tlcWPUnit.Caption = "ΜΜ";
							this.tlcWPUnit.FieldName = "WPUnit";
							this.tlcWPUnit.Name = "tlcWPUnit";
							this.tlcWPUnit.Visible = true;
							this.tlcWPUnit.VisibleIndex = 2;
							this.tlcWPUnit.Width = 64;
							// 
							// tlcWPPrice
							// 
							this.tlcWPPrice.Caption = "Τιμή";
							this.tlcWPPrice.FieldName = "WPPrice";
							this.tlcWPPrice.Name = "tlcWPPrice";
							this.tlcWPPrice.Visible = true;
							this.tlcWPPrice.VisibleIndex = 3;
							this.tlcWPPrice.Width = 65;
							// 
							// tlcWPCode
							// 
							this.tlcWPCode.Caption = "Κωδικός";
							this.tlcWPCode.FieldName = "WPCode";
							this.tlcWPCode.Name = "tlcWPCode";
							this.tlcWPCode.Visible = true;
							this.tlcWPCode.VisibleIndex = 1;
							this.tlcWPCode.Width = 129;
							// 
							// tlcWPId
							// 
							this.tlcWPId.Caption = "ΑΤ";
							this.tlcWPId.FieldName = "WPId";
							this.tlcWPId.Name = "tlcWPId";
							this.tlcWPId.Width = 64;
							// 
							// tlcWIType
							// 
							this.tlcWIType.Caption = "WIType";
							this.tlcWIType.FieldName = "WIType";
							this.tlcWIType.Name = "tlcWIType";
							// 
							// WPsSelFrm
							// 
							this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
							this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
							this.CancelButton = this.sbCancel;
							this.ClientSize = new System.Drawing.Size(707, 518);
							this.Controls.Add(this.tlWPs);
							this.Controls.Add(this.pcWBSSel);
							this.Controls.Add(this.barDockControlLeft);
							this.Controls.Add(this.barDockControlRight);
							this.Controls.Add(this.barDockControlBottom);
							this.Controls.Add(this.barDockControlTop);
							this.Name = "WPsSelFrm";
							this.ShowInTaskbar = false;
							this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
							this.Text = "Επιλογή εργασίας";
							this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WPsSelFrm_FormClosing);
							this.Load += new System.EventHandler(this.WPsSelFrm_Load);
							this.Shown += new System.EventHandler(this.WPsSelFrm_Shown);
							((System.ComponentModel.ISupportInitialize)(this.pcWBSSel)).EndInit();
							this.pcWBSSel.ResumeLayout(false);
							((System.ComponentModel.ISupportInitialize)(this.bmWPs)).EndInit();
							((System.ComponentModel.ISupportInitialize)(this.tlWPs)).EndInit();
							this.ResumeLayout(false);
							this.PerformLayout();

			}

			#endregion

				private System.ComponentModel.IContainer components;
        private Bar bar2;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem bbiNew;
			protected Bar bar1;
			protected BarManager bmWPs;
        public TreeList tlWPs;
        protected TreeListColumn tlcObjType;
        protected TreeListColumn tlcWPUnit;
        protected SimpleButton sbSelectNone;
        protected SimpleButton sbSelect;
        protected SimpleButton sbCancel;
        protected TreeListColumn tlcWPDescr;
        protected TreeListColumn tlcObjPos;
        protected TreeListColumn tlcWPPrice;
        protected TreeListColumn tlcWPCode;
        protected TreeListColumn tlcWPId;
        protected TreeListColumn tlcWIType;
        protected PanelControl pcWBSSel;

				}
}
