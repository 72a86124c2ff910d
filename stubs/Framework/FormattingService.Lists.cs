// Stand-in for the maker's formatting service, continued: the custom lists (drop-down items) of custom
// fields, kept in the data folder's CUSTOM_LIST table.
using System;
using System.Data;
using Sage.Data.CRE;

namespace Sage.Business.CRE
{
	public partial class FormattingService
	{
		private const string ListTable = "CUSTOM_LIST";

		/// <summary>The field's list items ordered by Id (columns FieldCode, Id, Description), all unchanged.</summary>
		public DataTable GetCustomListForFieldCode(int fieldCode)
		{
			DataTable stored = DataFolder.LoadTable(_connection.DataFolder, ListTable);
			DataTable list = stored.Clone();
			list.ExtendedProperties["FieldCode"] = fieldCode;
			list.Columns["FieldCode"].DefaultValue = fieldCode;
			foreach (DataRow row in stored.Select("FieldCode = " + fieldCode, "Id ASC"))
			{
				list.ImportRow(row);
			}
			list.AcceptChanges();
			return list;
		}

		/// <summary>Stores a table from GetCustomListForFieldCode as the field's list: its rows now.</summary>
		public void SaveCustomLists(DataTable list)
		{
			ReplaceFieldRows(ListTable, list);
		}
	}
}
