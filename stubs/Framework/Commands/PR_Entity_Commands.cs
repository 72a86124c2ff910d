// Stand-in for the data server's payroll entity commands: the weeks and hours each employee worked in each
// state (PRM_EMPLOYEE_STATE), read and written under a lock on the table.
using System;
using System.Collections;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class PR_Entity_Commands
	{
		private const string StateTable = "PRM_EMPLOYEE_STATE";

		/// <summary>
		/// PRGetEmployeeStatesAndTaxesForEnteringTimeWorked: locks the employee states of TimeWorkedConnection (refused
		/// while another connection holds them); output PRData, table PREmployeeStates = EMPLOYEE, NAME, STATE,
		/// WEEKS_WORKED, HOURS_WORKED.
		/// </summary>
		public static void PRGetEmployeeStatesAndTaxesForEnteringTimeWorked(IConnectionInfo connection, Hashtable parms)
		{
			IConnectionInfo data = parms["TimeWorkedConnection"] as IConnectionInfo ?? connection;
			if (!RecordLocks.Lock(connection, StateTable, ""))
			{
				throw new InvalidOperationException("The employees' states are in use.");
			}
			DataTable names = DataFolder.LoadTable(data.DataFolder, "PRM_MASTER_EMPLOYEE");
			DataTable states = DataFolder.LoadTable(data.DataFolder, StateTable);
			DataSet result = new DataSet("PRData");
			DataTable rows = result.Tables.Add("PREmployeeStates");
			rows.Columns.Add("EMPLOYEE", typeof(string));
			rows.Columns.Add("NAME", typeof(string));
			rows.Columns.Add("STATE", typeof(string));
			rows.Columns.Add("WEEKS_WORKED", typeof(int));
			rows.Columns.Add("HOURS_WORKED", typeof(double));
			foreach (DataRow state in states.Rows)
			{
				object name = DBNull.Value;
				foreach (DataRow employee in names.Rows)
				{
					if ((string)employee["EMPLOYEE"] == (string)state["EMPLOYEE"])
					{
						name = employee["NAME"];
					}
				}
				rows.Rows.Add(state["EMPLOYEE"], name, state["STATE"], state["WEEKS_WORKED"], state["HOURS_WORKED"]);
			}
			result.AcceptChanges();
			parms["PRData"] = result;
		}

		/// <summary>PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked: stores the weeks and hours of the changed rows of PRData.</summary>
		public static void PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked(IConnectionInfo connection, Hashtable parms)
		{
			IConnectionInfo data = parms["TimeWorkedConnection"] as IConnectionInfo ?? connection;
			DataTable states = DataFolder.LoadTable(data.DataFolder, StateTable);
			DataTable changes = ((DataSet)parms["PRData"]).Tables["PREmployeeStates"].GetChanges(DataRowState.Modified);
			foreach (DataRow changed in changes == null ? new DataRow[0] : changes.Select())
			{
				foreach (DataRow state in states.Rows)
				{
					if ((string)state["EMPLOYEE"] == (string)changed["EMPLOYEE"] && (string)state["STATE"] == (string)changed["STATE"])
					{
						state["WEEKS_WORKED"] = changed["WEEKS_WORKED"];
						state["HOURS_WORKED"] = changed["HOURS_WORKED"];
					}
				}
			}
			DataFolder.SaveTable(data.DataFolder, states);
		}

		/// <summary>PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked: releases this connection's lock on the employee states.</summary>
		public static void PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked(IConnectionInfo connection, Hashtable parms)
		{
			RecordLocks.Unlock(connection, StateTable);
		}
	}
}
