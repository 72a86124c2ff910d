// Stand-in for the data server's shared business commands: row updates described in XML.
using System;
using System.Collections;
using System.Data;
using System.Xml;
using Sage.Data.AOF;
using Sage.Data.MetaData;

namespace Sage.Business.AOF.Commands
{
	public static partial class SharedBusinessCommands
	{
		/// <summary>Sets the values of the n-th UpdateRow on the target table's n-th row.</summary>
		public static void SimpleUpdateFromXml(IConnectionInfo connection, Hashtable parms)
		{
			XmlNode node = (XmlNode)parms["UpdateRowsNode"];
			DataTable dt = TargetTable(node, parms);
			XmlNodeList rows = node.SelectNodes("UpdateRow");
			for (int i = 0; i < rows.Count && i < dt.Rows.Count; i++)
			{
				SetValues(dt.Rows[i], rows[i]);
			}
		}

		/// <summary>Replaces the target table's rows with one added row per InsertRow.</summary>
		public static void SimpleInsertFromXml(IConnectionInfo connection, Hashtable parms)
		{
			XmlNode node = (XmlNode)parms["InsertRowsNode"];
			DataTable dt = TargetTable(node, parms);
			dt.Rows.Clear();
			foreach (XmlNode row in node.SelectNodes("InsertRow"))
			{
				DataRow dr = dt.NewRow();
				SetValues(dr, row);
				dt.Rows.Add(dr);
			}
		}

		// The target is passed either as the DataSet named by the node's DataSetName or as the
		// DataTable named by its DataTableName.
		private static DataTable TargetTable(XmlNode node, Hashtable parms)
		{
			string tableName = node.Attributes["DataTableName"].Value;
			XmlAttribute dataSetName = node.Attributes["DataSetName"];
			if (dataSetName != null && parms[dataSetName.Value] is DataSet)
			{
				return ((DataSet)parms[dataSetName.Value]).Tables[tableName];
			}
			return (DataTable)parms[tableName];
		}

		internal static void SetValues(DataRow row, XmlNode values)
		{
			foreach (XmlNode value in values.ChildNodes)
			{
				if (value.NodeType == XmlNodeType.Element && row.Table.Columns.Contains(value.Name))
				{
					row[value.Name] = MetaDataLoader.Convert(value.InnerText, row.Table.Columns[value.Name].DataType);
				}
			}
		}
	}
}
