// Stand-in for the data server's payables entity commands: the vendors' year-to-date totals
// (APM_MASTER_VENDOR) and the record locks that keep two users from editing the same vendor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class AP_Entity_Commands
	{
		private const string VendorTable = "APM_MASTER_VENDOR";
		private static readonly string[] TotalColumns = { "VTY1099", "VYTDAMT", "VYTDPD" };

		/// <summary>GetNonSummaryVendors: output APVendors = VENDOR, VNAME and the totals of every vendor that is not a summary vendor.</summary>
		public static void GetNonSummaryVendors(IConnectionInfo connection, Hashtable parms)
		{
			DataTable vendors = DataFolder.LoadTable(connection.DataFolder, VendorTable);
			DataTable result = new DataTable("APVendors");
			foreach (string column in new string[] { "VENDOR", "VNAME", "VTY1099", "VYTDAMT", "VYTDPD" })
			{
				result.Columns.Add(column, vendors.Columns[column].DataType);
			}
			foreach (DataRow vendor in vendors.Rows)
			{
				if (!true.Equals(vendor["VSUMMARY"]))
				{
					result.Rows.Add(vendor["VENDOR"], vendor["VNAME"], vendor["VTY1099"], vendor["VYTDAMT"], vendor["VYTDPD"]);
				}
			}
			result.AcceptChanges();
			parms["APVendors"] = result;
		}

		/// <summary>APUpdateVendorTotalsForSimplePage: stores the totals of the changed rows of APVendors; output VendorsUpdated.</summary>
		public static void APUpdateVendorTotalsForSimplePage(IConnectionInfo connection, Hashtable parms)
		{
			DataTable vendors = DataFolder.LoadTable(connection.DataFolder, VendorTable);
			int updated = 0;
			foreach (DataRow changed in ((DataTable)parms["APVendors"]).Rows)
			{
				foreach (DataRow vendor in vendors.Rows)
				{
					if (changed.RowState != DataRowState.Deleted && (string)vendor["VENDOR"] == (string)changed["VENDOR"])
					{
						foreach (string column in TotalColumns)
						{
							vendor[column] = changed[column];
						}
						updated++;
					}
				}
			}
			DataFolder.SaveTable(connection.DataFolder, vendors);
			parms["VendorsUpdated"] = updated;
		}

		/// <summary>LockVendor: locks vendor @vendorId for this connection; output APM_MASTER_VENDOR (the vendor) only when granted.</summary>
		public static void LockVendor(IConnectionInfo connection, Hashtable parms)
		{
			if (RecordLocks.Lock(connection, VendorTable, (string)parms["@vendorId"]))
			{
				parms[VendorTable] = parms["@vendorId"];
			}
		}

		/// <summary>UnlockVendor: releases every vendor this connection locked.</summary>
		public static void UnlockVendor(IConnectionInfo connection, Hashtable parms)
		{
			RecordLocks.Unlock(connection, VendorTable);
		}
	}

	/// <summary>The data server's record locks: a record is held by the connection that locked it until it unlocks.</summary>
	internal static class RecordLocks
	{
		private static readonly Dictionary<string, IConnectionInfo> Held = new Dictionary<string, IConnectionInfo>();

		/// <summary>False when another connection holds the record.</summary>
		public static bool Lock(IConnectionInfo owner, string table, string key)
		{
			lock (Held)
			{
				string name = Name(owner, table) + key;
				IConnectionInfo holder;
				if (Held.TryGetValue(name, out holder) && holder != owner)
				{
					return false;
				}
				Held[name] = owner;
				return true;
			}
		}

		/// <summary>Releases the owner's locks in the table.</summary>
		public static void Unlock(IConnectionInfo owner, string table)
		{
			lock (Held)
			{
				foreach (string name in new List<string>(Held.Keys))
				{
					if (name.StartsWith(Name(owner, table)) && Held[name] == owner)
					{
						Held.Remove(name);
					}
				}
			}
		}

		private static string Name(IConnectionInfo owner, string table)
		{
			return Path.GetFullPath(owner.DataFolder) + "|" + table + "|";
		}
	}
}
