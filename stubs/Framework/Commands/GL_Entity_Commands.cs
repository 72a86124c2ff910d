// Stand-in for the data server's general-ledger entity commands: the ledger's periods (GLM_PERIOD).
using System;
using System.Collections;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class GL_Entity_Commands
	{
		/// <summary>
		/// Closes every period that ends before the ledger's current month (CRE_APPLICATION_MONTH of "GL",
		/// else this month); output PeriodsClosed = how many were still open.
		/// </summary>
		public static void CloseAllPriorPeriods(IConnectionInfo connection, Hashtable parms)
		{
			DateTime current = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			foreach (DataRow month in DataFolder.LoadTable(connection.DataFolder, "CRE_APPLICATION_MONTH").Rows)
			{
				if ((string)month["APPLICATION"] == "GL" && month["CURRENT_MONTH"] != DBNull.Value)
				{
					current = (DateTime)month["CURRENT_MONTH"];
				}
			}
			DataTable periods = DataFolder.LoadTable(connection.DataFolder, "GLM_PERIOD");
			int closed = 0;
			foreach (DataRow period in periods.Rows)
			{
				if ((DateTime)period["END_DATE"] < current && !true.Equals(period["CLOSED"]))
				{
					period["CLOSED"] = true;
					closed++;
				}
			}
			DataFolder.SaveTable(connection.DataFolder, periods);
			parms["PeriodsClosed"] = closed;
		}
	}
}
