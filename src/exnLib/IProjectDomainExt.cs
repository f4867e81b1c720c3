using System;
using System.Data;

using ILVSLib;

namespace exnLib
{
    /// <summary>
    /// The project as the host hands it to the plug-in.
    /// </summary>
    public interface IProjectDomainExt
    {
        Guid OperationId { get; }
        Guid ProjGID { get; }
        DataTable WBS { get; }
        DataTable WBSSubset { get; }
        HostServices.ProjectServices Services { get; }
        Object MdtrExec(ProjMdtrActions action, Object prms);
    }
}
