/*
 * Declares the contract between host and plug-in. A plug-in interface derives from MediatorIntfc,
 * keeps the MediatorBase it was built with, and answers IntfcExec calls keyed by a ProjMdtrActions
 * value. The type of prms depends on the action: the sample host passes WBSSelectionPrms for
 * selection, a Guid for hyperlink get and HyperlinkPrms for hyperlink set.
 */
using System;

using exnLib;

using ILVSLib;

namespace exnMediatorLib
{
    /// <summary>
    /// The host's mediator, which routes its actions to the plug-ins' interfaces.
    /// </summary>
    public class MediatorBase
    {
    }

    public abstract class MediatorIntfc
    {
        protected MediatorIntfc(MediatorBase mediatorBase)
        {
            Mediator = mediatorBase;
        }

        protected MediatorBase Mediator { get; }

        public abstract Object IntfcExec(ProjMdtrActions ActionId, Object prms);
    }

    public enum WBSSelMode
    {
        WBSSel2d,
        WBSSelRebars,
        WBSSelMuM,
        WBSSelIfc
    }

    public class WBSSelectionPrms
    {
        public WBSSelMode SelMode { get; set; }
        public String CurWPGID { get; set; } = "";
        public Boolean MultiSelect { get; set; }
        public Boolean NoneVisible { get; set; }
    }

    public enum ProjectUIAction
    {
        ManageWP
    }

    public class ProjectUIActionPrms
    {
        public ProjectUIAction ActionId { get; set; }
        public Guid OperationId { get; set; }
        public IProjectDomainExt Proj { get; set; }
    }
}

namespace exnMediatorLib.ParameterClasses
{
    public class HyperlinkPrms
    {
        public Guid Id { get; set; }
        public String Hyperlink { get; set; }
    }
}
