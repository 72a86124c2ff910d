// Stand-in for the maker's data dictionary (Sage.Data.MetaData): answers from the DataDictionary*.xml files
// embedded in this assembly, which together name the tables and columns the program's jobs use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Sage.Data.MetaData
{
	public interface IDataField
	{
		string Name { get; }
		Type DataType { get; }
		int ColumnSize { get; }
		int NumItems { get; }
		DataSet ListData { get; }
		object InitialValue { get; }
	}

	public interface IMetaDataTable
	{
		/// <summary>The column's definition, or null for a column the table does not have.</summary>
		IDataField this[string column] { get; }

		IList<IDataField> Fields { get; }
	}

	public class MetaDataLoader
	{
		public enum ConnectionType
		{
			Accounting
		}

		private static XmlDocument _dictionary;

		/// <summary>The table's definition, or null for a table the dictionary does not have.</summary>
		public IMetaDataTable GetMetaData(string table, ConnectionType connectionType)
		{
			if (_dictionary == null)
			{
				// Every embedded DataDictionary*.xml adds its tables.
				XmlDocument doc = new XmlDocument();
				doc.AppendChild(doc.CreateElement("DataDictionary"));
				foreach (string name in typeof(MetaDataLoader).Assembly.GetManifestResourceNames())
				{
					if (name.StartsWith("DataDictionary"))
					{
						XmlDocument part = new XmlDocument();
						part.Load(typeof(MetaDataLoader).Assembly.GetManifestResourceStream(name));
						foreach (XmlNode tableNode in part.DocumentElement.SelectNodes("Table"))
						{
							doc.DocumentElement.AppendChild(doc.ImportNode(tableNode, true));
						}
					}
				}
				_dictionary = doc;
			}
			XmlNode node = _dictionary.SelectSingleNode(string.Format("/DataDictionary/Table[@Name='{0}']", table));
			return node == null ? null : new MetaDataTable(node);
		}

		private class MetaDataTable : IMetaDataTable
		{
			private readonly List<IDataField> _fields = new List<IDataField>();

			public MetaDataTable(XmlNode node)
			{
				foreach (XmlNode column in node.SelectNodes("Column"))
				{
					_fields.Add(new DataField(column));
				}
			}

			public IDataField this[string column]
			{
				get { return _fields.Find(f => f.Name == column); }
			}

			public IList<IDataField> Fields
			{
				get { return _fields; }
			}
		}

		private class DataField : IDataField
		{
			public DataField(XmlNode node)
			{
				Name = node.Attributes["Name"].Value;
				DataType = Type.GetType("System." + (node.Attributes["Type"] == null ? "String" : node.Attributes["Type"].Value));
				ColumnSize = node.Attributes["Size"] == null ? 0 : XmlConvert.ToInt32(node.Attributes["Size"].Value);
				XmlNodeList items = node.SelectNodes("Item");
				NumItems = items.Count;
				ListData = new DataSet();
				DataTable list = ListData.Tables.Add("List");
				list.Columns.Add("Id", DataType);
				list.Columns.Add("Text");
				foreach (XmlNode item in items)
				{
					list.Rows.Add(Convert(item.Attributes["Id"].Value, DataType), item.InnerText);
				}
				InitialValue = node.Attributes["Initial"] == null ? (object)DBNull.Value : Convert(node.Attributes["Initial"].Value, DataType);
			}

			public string Name { get; private set; }
			public Type DataType { get; private set; }
			public int ColumnSize { get; private set; }
			public int NumItems { get; private set; }
			public DataSet ListData { get; private set; }
			public object InitialValue { get; private set; }
		}

		/// <summary>Converts a value's text (as ToString writes it, in the current culture) to the column type.</summary>
		public static object Convert(string text, Type type)
		{
			if (text == null)
			{
				return DBNull.Value;
			}
			if (type == typeof(string))
			{
				return text;
			}
			if (text.Length == 0)
			{
				return DBNull.Value;
			}
			if (type == typeof(DateTime))
			{
				return DateTime.Parse(text, System.Globalization.CultureInfo.CurrentCulture);
			}
			if (type == typeof(bool))
			{
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.CurrentCulture);
		}
	}
}
