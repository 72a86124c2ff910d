// Stand-in for the data server's data-folder configuration service, continued: the applications
// installed in the data folder (CRE_APPLICATION).
using System;
using System.Collections;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class DataFolderConfigurationService
	{
		/// <summary>ApplicationInstalled: 1 when application @abbr is installed in the data folder, else 0.</summary>
		public static void ApplicationInstalled(IConnectionInfo connection, Hashtable parms)
		{
			int installed = 0;
			foreach (DataRow row in DataFolder.LoadTable(connection.DataFolder, "CRE_APPLICATION").Rows)
			{
				if (string.Equals((string)row["APPLICATION"], (string)parms["@abbr"], StringComparison.OrdinalIgnoreCase))
				{
					installed = 1;
				}
			}
			parms["ApplicationInstalled"] = installed;
		}
	}
}
