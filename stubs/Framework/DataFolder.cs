// Stand-in for the accounting data server: a company data folder on disk holding one XML file per
// table (DataSet XML with its schema); tables not yet written start empty, shaped by the data dictionary.
using System;
using System.Data;
using System.IO;
using Sage.Data.MetaData;

namespace Sage.Data.CRE
{
	public static class DataFolder
	{
		public static string TableFile(string folder, string table)
		{
			return Path.Combine(folder, table + ".xml");
		}

		/// <summary>An empty table with the dictionary's columns (typed), or null for an unknown table.</summary>
		public static DataTable NewTable(string table)
		{
			IMetaDataTable meta = new MetaDataLoader().GetMetaData(table, MetaDataLoader.ConnectionType.Accounting);
			if (meta == null)
			{
				return null;
			}
			DataTable dt = new DataTable(table);
			foreach (IDataField field in meta.Fields)
			{
				dt.Columns.Add(field.Name, field.DataType);
			}
			return dt;
		}

		/// <summary>The table's stored rows, all unchanged.</summary>
		public static DataTable LoadTable(string folder, string table)
		{
			string file = TableFile(folder, table);
			if (!File.Exists(file))
			{
				DataTable empty = NewTable(table);
				if (empty == null)
				{
					throw new ArgumentException(string.Format("Unknown table {0}", table));
				}
				return empty;
			}
			DataSet ds = new DataSet();
			ds.ReadXml(file, XmlReadMode.ReadSchema);
			DataTable dt = ds.Tables[table];
			ds.Tables.Remove(dt);
			dt.AcceptChanges();
			return dt;
		}

		/// <summary>Stores the table's current rows (deleted rows are dropped).</summary>
		public static void SaveTable(string folder, DataTable table)
		{
			DataTable copy = table.Copy();
			copy.AcceptChanges();
			DataSet ds = new DataSet("DataFolder");
			ds.Tables.Add(copy);
			Directory.CreateDirectory(folder);
			ds.WriteXml(TableFile(folder, table.TableName), XmlWriteMode.WriteSchema);
		}
	}
}
