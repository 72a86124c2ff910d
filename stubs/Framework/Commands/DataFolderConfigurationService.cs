// Stand-in for the data server's data-folder configuration service: data files and table shapes.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using Sage.Data.AOF;
using Sage.Data.MetaData;

namespace Sage.Business.AOF.Commands
{
	public static partial class DataFolderConfigurationService
	{
		/// <summary>
		/// Builds DataSet [DataSetName] holding table [DataTableName] with the requested TableColumns of
		/// SourceTableName, typed from the dictionary (columns the table lacks are left out), and one
		/// empty, accepted row.
		/// </summary>
		public static void BuildDataTable(IConnectionInfo connection, Hashtable parms)
		{
			IMetaDataTable meta = new MetaDataLoader().GetMetaData((string)parms["SourceTableName"], MetaDataLoader.ConnectionType.Accounting);
			DataSet ds = new DataSet((string)parms["DataSetName"]);
			DataTable dt = ds.Tables.Add((string)parms["DataTableName"]);
			foreach (string column in (StringCollection)parms["TableColumns"])
			{
				IDataField field = meta == null ? null : meta[column];
				if (field != null)
				{
					dt.Columns.Add(column, field.DataType);
				}
			}
			dt.Rows.Add(dt.NewRow());
			dt.AcceptChanges();
			parms[(string)parms["DataSetName"]] = ds;
		}

		/// <summary>FileExists: whether the data file @filename.@extension is in the data folder.</summary>
		public static void FileExists(IConnectionInfo connection, Hashtable parms)
		{
			parms["FileExists"] = File.Exists(DataFile(connection, (string)parms["@filename"], (string)parms["@extension"]));
		}

		public static string DataFile(IConnectionInfo connection, string baseName, string extension)
		{
			return Path.Combine(connection.DataFolder, baseName + "." + extension);
		}
	}
}
