using System.Collections;
using System.Data;
using Sage.AOF;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    /// <summary>
    /// Keeps a page's copy of service data in the working set: a DataSet under a key, holding the tables
    /// that entity commands return, and sends a changed table back to its update command.
    /// </summary>
    public sealed class SharedDataHelpers
    {
        /// <summary>
        /// Runs the command and puts the table it returns under the name into the DataSet kept under the
        /// key (made when missing), in place of an older copy.
        /// </summary>
        public static void RetrieveDataTable(WorkingSet ws, string sDataSetKey, string sCommand, string sTableName)
        {
            Hashtable results = Proxy(ws).ExecuteAndReturn(sCommand, new Hashtable(), new string[] { sTableName });
            DataTable table = (DataTable)results[sTableName];
            DataSet ds = RetrieveDataSet(ws, sDataSetKey);
            if (ds == null)
            {
                ds = new DataSet(sDataSetKey);
                ws.SetValue(sDataSetKey, ds);
            }
            if (ds.Tables.Contains(sTableName))
            {
                ds.Tables.Remove(sTableName);
            }
            ds.Tables.Add(table.DataSet == null ? table : table.Copy());
        }

        /// <summary>The DataSet kept under the key, or null.</summary>
        public static DataSet RetrieveDataSet(WorkingSet ws, string sDataSetKey)
        {
            return ws.GetValue(sDataSetKey) as DataSet;
        }

        /// <summary>Sends the table's changed rows (as the parameter named by the table) to the command, then takes them as saved.</summary>
        public static void PersistDataTable(WorkingSet ws, string sDataSetKey, string sCommand, string sTableName)
        {
            DataSet ds = RetrieveDataSet(ws, sDataSetKey);
            DataTable changes = ds == null || !ds.Tables.Contains(sTableName) ? null : ds.Tables[sTableName].GetChanges();
            if (changes != null)
            {
                Hashtable parms = new Hashtable();
                parms[sTableName] = changes;
                Proxy(ws).Execute(sCommand, parms);
                ds.Tables[sTableName].AcceptChanges();
            }
        }

        private static ServiceProxy Proxy(WorkingSet ws)
        {
            return (ServiceProxy)ws.GetValue("ServiceProxy");
        }
    }
}
