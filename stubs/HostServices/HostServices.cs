// Stand-in for the host program's data services: the project's WBS is a DataSet kept in an XML
// file with an inline schema (tables WBS and Project); sample-wbs.xml beside this file is one.
using System;
using System.Data;
using System.Linq;

namespace HostServices
{
    public enum DataItem { Tables }
    public enum ObjectUseMode { Edit }

    public class WBSLoadParams
    {
        /// <summary>The package to load; Guid.Empty loads every package.</summary>
        public Guid WPId { get; set; }
    }

    public class ServiceSpec
    {
        public string ServiceSpecificFlags { get; set; } = "";
    }

    public class ProjectsHostServices
    {
        public string Module { get; set; }
        public Guid WBSRootGID { get; set; }
        public ServiceSpec dsSpec { get; } = new ServiceSpec();
    }

    public class ProjectServices
    {
        private readonly string m_FileName;
        private readonly DataSet m_Store = new DataSet();

        public ProjectServices(string fileName)
        {
            m_FileName = fileName;
            m_Store.ReadXml(fileName, XmlReadMode.ReadSchema);
            DataRow project = m_Store.Tables["Project"].Rows[0];
            ProjectsHostServices = new ProjectsHostServices { Module = (string)project["Module"], WBSRootGID = (Guid)project["WBSRootGID"] };
        }

        public ProjectsHostServices ProjectsHostServices { get; }

        /// <summary>A new DataSet whose first table holds copies of the WBS rows that the
        /// WBSLoadParams ask for. The other arguments are not used by this stand-in.</summary>
        public DataSet LoadData(Guid operationId, object objectId, DataItem[] dataItems, object filter, object[] loadParams, ObjectUseMode useMode, object callback)
        {
            Guid wpId = loadParams.OfType<WBSLoadParams>().Select(p => p.WPId).FirstOrDefault();
            DataTable wbs = m_Store.Tables["WBS"], copy = wbs.Clone();
            foreach (DataRow row in wbs.Rows)
                if (wpId == Guid.Empty || wpId.Equals(row["WPGID"])) copy.ImportRow(row);
            DataSet result = new DataSet();
            result.Tables.Add(copy);
            return result;
        }

        /// <summary>Writes the changed rows of the first table back into the store by WPGID and
        /// saves the file. The other arguments are not used by this stand-in.</summary>
        public void SaveData(Guid operationId, DataSet data, object dataItems, object saveParams, object callback, bool refresh, bool silent)
        {
            DataTable wbs = m_Store.Tables["WBS"], changes = data.Tables[0].GetChanges(DataRowState.Added | DataRowState.Modified);
            if (changes != null)
                foreach (DataRow row in changes.Rows)
                {
                    DataRow stored = wbs.Rows.Find(row["WPGID"]);
                    if (stored == null) wbs.Rows.Add(row.ItemArray);
                    else stored.ItemArray = row.ItemArray;
                }
            data.AcceptChanges();
            m_Store.AcceptChanges();
            m_Store.WriteXml(m_FileName, XmlWriteMode.WriteSchema);
        }
    }
}
