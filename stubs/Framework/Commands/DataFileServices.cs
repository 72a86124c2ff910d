// Stand-in for the data server's services that create the data files named by the file specs in
// config/CRE/SetupCentral/Files: each writes its data file <BaseFileName>.<Extension> into the data folder,
// naming the tables the file holds, and creates those tables empty.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	/// <summary>The item import database, ItemImport.db.</summary>
	public static partial class ItemImportService
	{
		public static void CreateItemDatabase(IConnectionInfo connection, Hashtable parms)
		{
			AnalysisService.CreateDataFile(connection, "ItemImport.db", "ITM_MASTER_ITEM", "ITM_SETTINGS");
		}
	}

	/// <summary>The business analysis definitions, Business.adl, which are built over the item import database.</summary>
	public static partial class AnalysisService
	{
		public static void CreateAnalysisDefinitions(IConnectionInfo connection, Hashtable parms)
		{
			if (!File.Exists(Path.Combine(connection.DataFolder, "ItemImport.db")))
			{
				throw new InvalidOperationException("The analysis definitions need the item import database.");
			}
			CreateDataFile(connection, "Business.adl", "ADL_DEFINITION");
		}

		/// <summary>Compiles the rows of ADL_DEFINITION into Business.adl.</summary>
		public static void CompileDefinitions(IConnectionInfo connection, Hashtable parms)
		{
			StringBuilder text = new StringBuilder();
			foreach (DataRow row in DataFolder.LoadTable(connection.DataFolder, "ADL_DEFINITION").Rows)
			{
				text.AppendFormat("DEFINE {0} FROM {1}{2}", row["NAME"], row["SOURCE"], Environment.NewLine);
			}
			File.AppendAllText(Path.Combine(connection.DataFolder, "Business.adl"), text.ToString());
		}

		internal static void CreateDataFile(IConnectionInfo connection, string fileName, params string[] tables)
		{
			StringBuilder text = new StringBuilder();
			foreach (string table in tables)
			{
				DataFolder.SaveTable(connection.DataFolder, DataFolder.NewTable(table));
				text.AppendFormat("TABLE {0}{1}", table, Environment.NewLine);
			}
			File.WriteAllText(Path.Combine(connection.DataFolder, fileName), text.ToString());
		}
	}
}
