// Stand-in for the data server's XML data updates: applies the update markup of a configuration node to
// the data folder's tables. Markup: <UpdateRows DataTableName="T" [DefaultSettings="a, b"]> whose n-th
// <UpdateRow> sets its child elements' values on the table's n-th row (added when the table has fewer),
// and <InsertRows DataTableName="T" [DefaultSettings]> adding one row per <InsertRow>. Markup inside a
// RequiredSetting below the given node is left for that setting's own run.
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.Business.AOF.Commands
{
	public static partial class SharedBusinessCommands
	{
		/// <summary>Applies XmlDataUpdatesNode; XmlNodesProcessed is &lt;NodesProcessed&gt; holding each node applied.</summary>
		public static void XmlDataUpdates(IConnectionInfo connection, Hashtable parms)
		{
			parms["XmlNodesProcessed"] = ApplyUpdates(connection, (XmlNode)parms["XmlDataUpdatesNode"], true);
		}

		/// <summary>The same as XmlDataUpdates, but the data folder is left unchanged.</summary>
		public static void XmlDataUpdates_TrialRun(IConnectionInfo connection, Hashtable parms)
		{
			parms["XmlNodesProcessed"] = ApplyUpdates(connection, (XmlNode)parms["XmlDataUpdatesNode"], false);
		}

		private static string ApplyUpdates(IConnectionInfo connection, XmlNode top, bool commit)
		{
			StringBuilder processed = new StringBuilder("<NodesProcessed>");
			foreach (XmlElement node in top.SelectNodes(".//UpdateRows | .//InsertRows"))
			{
				if (InRequiredSetting(node, top))
				{
					continue;
				}
				bool update = node.Name == "UpdateRows";
				DataTable table = DataFolder.LoadTable(connection.DataFolder, node.GetAttribute("DataTableName"));
				int i = 0;
				foreach (XmlNode values in node.SelectNodes(update ? "UpdateRow" : "InsertRow"))
				{
					DataRow row = update && i < table.Rows.Count ? table.Rows[i] : table.NewRow();
					SetValues(row, values);
					if (row.RowState == DataRowState.Detached)
					{
						table.Rows.Add(row);
					}
					i++;
				}
				if (commit)
				{
					DataFolder.SaveTable(connection.DataFolder, table);
				}
				processed.Append(node.OuterXml);
			}
			return processed.Append("</NodesProcessed>").ToString();
		}

		private static bool InRequiredSetting(XmlNode node, XmlNode top)
		{
			for (XmlNode parent = node.ParentNode; parent != null && parent != top; parent = parent.ParentNode)
			{
				if (parent.Name == "RequiredSetting")
				{
					return true;
				}
			}
			return false;
		}
	}
}
