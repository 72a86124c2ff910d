// Stand-in for the data server's data-folder configuration service, continued: the named data files
// (CRE_NAMED_FILE) and the interface settings between applications (CRE_INTERFACE_SETTING).
using System;
using System.Collections;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class DataFolderConfigurationService
	{
		/// <summary>FileIsNamed: 1 when the header of data file @fileAbbreviation holds a name, else 0.</summary>
		public static void FileIsNamed(IConnectionInfo connection, Hashtable parms)
		{
			DataRow row = NamedFile(DataFolder.LoadTable(connection.DataFolder, "CRE_NAMED_FILE"), (string)parms["@fileAbbreviation"]);
			parms["FileIsNamed"] = row != null && row["NAME"].ToString().Trim().Length > 0 ? 1 : 0;
		}

		/// <summary>Lets the applications use named data file @fileAbbreviation (@enable true) or not.</summary>
		public static void EnableNamedFile(IConnectionInfo connection, Hashtable parms)
		{
			DataTable files = DataFolder.LoadTable(connection.DataFolder, "CRE_NAMED_FILE");
			DataRow row = NamedFile(files, (string)parms["@fileAbbreviation"]);
			if (row == null)
			{
				throw new ArgumentException(string.Format("The data file {0} is not named.", parms["@fileAbbreviation"]));
			}
			row["ENABLED"] = (bool)parms["@enable"];
			DataFolder.SaveTable(connection.DataFolder, files);
		}

		/// <summary>InterfaceSettings: every interface setting of the data folder (SRCAPPL, DSTAPPL, ACTIVE, ...).</summary>
		public static void GetAllInterfaceSettings(IConnectionInfo connection, Hashtable parms)
		{
			parms["InterfaceSettings"] = DataFolder.LoadTable(connection.DataFolder, "CRE_INTERFACE_SETTING");
		}

		private static DataRow NamedFile(DataTable files, string abbreviation)
		{
			foreach (DataRow row in files.Rows)
			{
				if (string.Equals((string)row["ABBREVIATION"], abbreviation, StringComparison.OrdinalIgnoreCase))
				{
					return row;
				}
			}
			return null;
		}
	}
}
