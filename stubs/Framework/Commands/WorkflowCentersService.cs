// Stand-in for the data server's workflow-center service: the current months of the applications and
// whether a job exists, read from the company data folder.
using System;
using System.Collections;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class WorkflowCentersService
	{
		/// <summary>
		/// Adds &lt;APPLICATION&gt;CurrentMonth (the month, a DateTime) for each application of
		/// CRE_APPLICATION_MONTH, and PJJobExists (whether JCM_MASTER_JOB has a row).
		/// </summary>
		public static void GetCurrentMonthData(IConnectionInfo connection, Hashtable parms)
		{
			foreach (DataRow row in DataFolder.LoadTable(connection.DataFolder, "CRE_APPLICATION_MONTH").Rows)
			{
				parms[(string)row["APPLICATION"] + "CurrentMonth"] = row["CURRENT_MONTH"];
			}
			parms["PJJobExists"] = DataFolder.LoadTable(connection.DataFolder, "JCM_MASTER_JOB").Rows.Count > 0;
		}
	}
}
