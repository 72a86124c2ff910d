// Stand-in for the maker's application interface service (Sage.Business.CRE): which application posts
// into which, and how (CRE_INTERFACE_SETTING, one row per source and destination).
using System;
using System.Data;
using Sage.Data.CRE;

namespace Sage.Business.CRE
{
	public enum PostingSettingEnum
	{
		Manual,
		Auto
	}

	public partial class AppInterfaceServices
	{
		private const string InterfaceTable = "CRE_INTERFACE_SETTING";
		private readonly AccountingConnectionInfo _connection;

		public AppInterfaceServices(AccountingConnectionInfo connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// Turns the interface on with the given settings, also when it is on already (the beginning-balance
		/// wizard switches active interfaces and restores them this way); overwriteActive is not used here.
		/// </summary>
		public void ActivateInterface(string sourceAbbr, string destAbbr, bool createEntries, PostingSettingEnum postingSetting, bool overwriteActive)
		{
			DataTable table = DataFolder.LoadTable(_connection.DataFolder, InterfaceTable);
			DataRow row = Find(table, sourceAbbr, destAbbr);
			if (row == null)
			{
				row = table.Rows.Add(sourceAbbr, destAbbr ?? "", false);
			}
			row["ACTIVE"] = true;
			row["CREATE_ENTRIES"] = createEntries;
			row["POSTING_SETTING"] = postingSetting.ToString();
			DataFolder.SaveTable(_connection.DataFolder, table);
		}

		public void DeactivateInterface(string sourceAbbr, string destAbbr)
		{
			DataTable table = DataFolder.LoadTable(_connection.DataFolder, InterfaceTable);
			DataRow row = Find(table, sourceAbbr, destAbbr);
			if (row != null)
			{
				row["ACTIVE"] = false;
				DataFolder.SaveTable(_connection.DataFolder, table);
			}
		}

		private static DataRow Find(DataTable table, string sourceAbbr, string destAbbr)
		{
			foreach (DataRow row in table.Rows)
			{
				if ((string)row["SRCAPPL"] == sourceAbbr && row["DSTAPPL"].ToString() == (destAbbr ?? ""))
				{
					return row;
				}
			}
			return null;
		}
	}
}
