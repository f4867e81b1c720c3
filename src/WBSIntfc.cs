/*
 * Routes mediator requests for this module to work-package selection or to reading and writing a
 * work package's hyperlink. IntfcExec dispatches on the action id. A selection request opens one
 * of four selection forms, chosen by the requested mode; each form is created on first use and
 * kept in a field, so later requests reuse the same instance. A hyperlink read looks up one row by
 * WPGID in the project's WBS table. A hyperlink write updates that in-memory row and also saves
 * the value through the host services.
 */
using System;

using exnLib;

using ILVSLib;

namespace exnWBS
{
    /// <summary>
    /// Interface επικοινωνίας με το exnWBS.
    /// </summary>
    public class WBSIntfc: exnMediatorLib.MediatorIntfc
    {
        /// <summary>
        /// Project whose WBS table and host services every handler uses; it is set once, in the
        /// constructor.
        /// </summary>
        private IProjectDomainExt                           m_Proj;
        /// <summary>
        /// The cached forms below stay null until their selection mode is first requested, then are
        /// reused.
        /// </summary>
        private WPsSelFrm                                   m_WBSSel2dFrm = null;
        private WPsSelFrm                                   m_WBSSelRebarsFrm = null;
        private mumWPsSelFrm                                m_MuMWBSSelFrm = null;
        private WPsSelFrm                                   m_WBSSelIfcFrm = null;

        /// <summary>
        /// Interface επικοινωνίας με το exnWBS.
        /// </summary>
        public WBSIntfc
                    ( exnMediatorLib.MediatorBase           mediatorBase
                    , IProjectDomainExt                     proj
                    ):base(mediatorBase)
        {
            m_Proj = proj;
        }
        public override object IntfcExec
                    ( ProjMdtrActions                       ActionId
                    , object                                prms
                    )
        {
            // Action ids with no case fall through and return null; the hyperlink-set action also
            // returns null after storing.
            switch (ActionId)
            {
                case ProjMdtrActions.pmaWBSSelect:
                    return WBSSelect(prms);
                case ProjMdtrActions.pmaWBSHyperlinkGet:
                    return GetWBSHyperlink((Guid)prms);
                case ProjMdtrActions.pmaWBSHyperlinkSet:
                    StoreWBSHyperlink(prms as exnMediatorLib.ParameterClasses.HyperlinkPrms);
                    break;
            }
            return null;
        }

        private string WBSSelect(object prms)
        {
            exnMediatorLib.WBSSelectionPrms oSelPrms = prms as exnMediatorLib.WBSSelectionPrms;
            WPsSelFrm oSelFrm = null;

            // If SelMode matches none of the four cases, oSelFrm stays null and the method returns
            // null without showing a form.
            switch (oSelPrms.SelMode)
            {
                case exnMediatorLib.WBSSelMode.WBSSel2d:
                    if (m_WBSSel2dFrm == null) m_WBSSel2dFrm = new WPsSelFrm(m_Proj);
                    oSelFrm = m_WBSSel2dFrm;
                    break;
                case exnMediatorLib.WBSSelMode.WBSSelRebars:
                    // The license check runs only when this form is first created; later calls
                    // reuse the cached form whatever the check would return then.
                    if (m_WBSSelRebarsFrm == null)
                        if (Licensing.LicenseController.LicCtrl.IsAMPHYMProduct || Licensing.LicenseController.LicCtrl.IsAMPKHYMProduct)
                            m_WBSSelRebarsFrm = new ampRebarElmntWBSSelectFrm(m_Proj);
                        else
                            m_WBSSelRebarsFrm = new WPsSelFrm(m_Proj);
                    oSelFrm = m_WBSSelRebarsFrm;
                    break;
                case exnMediatorLib.WBSSelMode.WBSSelMuM:
                    if (m_MuMWBSSelFrm == null) m_MuMWBSSelFrm = new mumWPsSelFrm(m_Proj);
                    oSelFrm = m_MuMWBSSelFrm;
                    break;
                case exnMediatorLib.WBSSelMode.WBSSelIfc:
                    if (m_WBSSelIfcFrm == null) m_WBSSelIfcFrm = new WPsSelFrm(m_Proj);
                    oSelFrm = m_WBSSelIfcFrm;
                    break;
            }
            if (oSelFrm == null)
                return null;
            else

                return oSelFrm.GetWPs(oSelPrms.CurWPGID, oSelPrms.MultiSelect, oSelPrms.NoneVisible);
        }
        private string GetWBSHyperlink(Guid wbsId)
        {
            // The Guid is formatted into the row filter as a quoted string, and only exactly one
            // match yields a hyperlink; zero or several matches give "".
            System.Data.DataRow[] r = m_Proj.WBS.Select(string.Format("WPGID = '{0}'", wbsId));
            if (r.Length == 1)
                return r[0]["WPHyperlink"].ToString();
            else
                return "";
        }
        private void StoreWBSHyperlink(exnMediatorLib.ParameterClasses.HyperlinkPrms prms)
        {
            // The in-memory row changes only on exactly one match, and AcceptChanges leaves it
            // with no pending edit, because the lasting change is saved through SaveData below.
            System.Data.DataRow[] r = m_Proj.WBS.Select(string.Format("WPGID = '{0}'", prms.Id));
            if (r.Length == 1)
            {
                r[0]["WPHyperlink"] = prms.Hyperlink;
                m_Proj.WBS.AcceptChanges();
            }
            // This load runs whether or not the local row was found: it fetches the tables for
            // this one work package in edit mode.
            System.Data.DataSet tStruct = m_Proj.Services.LoadData(m_Proj.OperationId, null, new HostServices.DataItem[] { HostServices.DataItem.Tables }, null, new object[] { new HostServices.WBSLoadParams() { WPId = prms.Id } }, HostServices.ObjectUseMode.Edit, null);
            System.Data.DataTable wpsTbl = tStruct.Tables[0];
            // Saving happens only when the load returned exactly one work-package row.
            if (wpsTbl.Rows.Count == 1)
            {
                wpsTbl.Rows[0]["WPHyperlink"] = prms.Hyperlink;
                m_Proj.Services.SaveData(m_Proj.OperationId, tStruct, null, null, null, false, false);
            }
        }

    }
}
