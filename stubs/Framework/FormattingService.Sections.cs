// Stand-in for the maker's formatting service: the format sections of custom fields, kept in the data
// folder's CUSTOM_FIELD_SECTION table (a field never formatted has only its whole-field section 0, made
// from its Field entry in the data dictionary), and the custom terminology tokens (%Token%) in text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Sage.Data.CRE;
using Sage.Data.MetaData;

namespace Sage.Business.CRE
{
	public partial class FormattingService
	{
		private const string SectionTable = "CUSTOM_FIELD_SECTION";

		private static List<XmlElement> _fields;

		/// <summary>The custom fields: every Field entry of the embedded DataDictionary*.xml files.</summary>
		internal static List<XmlElement> Fields
		{
			get
			{
				if (_fields == null)
				{
					List<XmlElement> fields = new List<XmlElement>();
					foreach (string name in typeof(FormattingService).Assembly.GetManifestResourceNames())
					{
						if (name.StartsWith("DataDictionary"))
						{
							XmlDocument part = new XmlDocument();
							part.Load(typeof(FormattingService).Assembly.GetManifestResourceStream(name));
							foreach (XmlElement entry in part.SelectNodes("/DataDictionary/Field"))
							{
								fields.Add(entry);
							}
						}
					}
					_fields = fields;
				}
				return _fields;
			}
		}

		/// <summary>
		/// The sections of a custom field ordered by Section (columns FieldCode, Section, Description, Length,
		/// Separator), all unchanged; an unknown field code gives no rows.
		/// </summary>
		public DataTable GetSectionsForFieldCode(int fieldCode)
		{
			DataTable stored = DataFolder.LoadTable(_connection.DataFolder, SectionTable);
			DataTable sections = stored.Clone();
			sections.ExtendedProperties["FieldCode"] = fieldCode;
			foreach (DataRow row in stored.Select("FieldCode = " + fieldCode, "Section ASC"))
			{
				sections.ImportRow(row);
			}
			XmlElement field = Fields.Find(f => f.GetAttribute("Code") == fieldCode.ToString());
			if (sections.Rows.Count == 0 && field != null)
			{
				IMetaDataTable table = new MetaDataLoader().GetMetaData(field.GetAttribute("Table"), MetaDataLoader.ConnectionType.Accounting);
				DataRow whole = sections.NewRow();
				whole["FieldCode"] = fieldCode;
				whole["Section"] = 0;
				whole["Description"] = field.GetAttribute("Description");
				whole["Length"] = table[field.GetAttribute("Column")].ColumnSize;
				sections.Rows.Add(whole);
			}
			sections.AcceptChanges();
			return sections;
		}

		/// <summary>Stores a table from GetSectionsForFieldCode as the field's sections: its rows now, deleted rows left out.</summary>
		public void SaveSections(DataTable sections)
		{
			ReplaceFieldRows(SectionTable, sections);
		}

		/// <summary>
		/// Replaces the rows of the stored table that have the field code of the rows' table (its FieldCode
		/// extended property) with the rows now, deleted rows left out.
		/// </summary>
		private void ReplaceFieldRows(string table, DataTable rows)
		{
			int fieldCode = (int)rows.ExtendedProperties["FieldCode"];
			DataTable stored = DataFolder.LoadTable(_connection.DataFolder, table);
			foreach (DataRow row in stored.Select("FieldCode = " + fieldCode))
			{
				row.Delete();
			}
			foreach (DataRow row in rows.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
				{
					stored.ImportRow(row);
					stored.Rows[stored.Rows.Count - 1]["FieldCode"] = fieldCode;
				}
			}
			DataFolder.SaveTable(_connection.DataFolder, stored);
		}

		/// <summary>
		/// The part of a formatted value that one section of the column's custom field covers: sections
		/// 1, 2, ... follow each other, each Length characters and then its Separator; section 0 is the
		/// whole value.
		/// </summary>
		public string GetSection(string table, string column, int sectionCode, string value)
		{
			XmlElement field = Fields.Find(f => f.GetAttribute("Table") == table && f.GetAttribute("Column") == column);
			if (field == null)
			{
				throw new ArgumentException(string.Format("{0}.{1} is not a custom field.", table, column));
			}
			if (sectionCode == 0)
			{
				return value;
			}
			int start = 0;
			foreach (DataRow section in GetSectionsForFieldCode(XmlConvert.ToInt32(field.GetAttribute("Code"))).Select("Section > 0", "Section ASC"))
			{
				int length = (int)section["Length"];
				if ((int)section["Section"] == sectionCode)
				{
					return start >= value.Length ? "" : value.Substring(start, Math.Min(length, value.Length - start)).Trim();
				}
				start += length + section["Separator"].ToString().Length;
			}
			return "";
		}

		/// <summary>The field's description now: that of its section 0, else the dictionary's.</summary>
		internal string FieldDescription(XmlElement field)
		{
			DataRow[] whole = GetSectionsForFieldCode(XmlConvert.ToInt32(field.GetAttribute("Code"))).Select("Section = 0");
			return whole.Length > 0 ? whole[0]["Description"].ToString() : field.GetAttribute("Description");
		}
	}

	public static partial class GlobalUtilities
	{
		/// <summary>
		/// Replaces each custom field token (%Token% of the field's dictionary entry, e.g. %Job%) with the
		/// field's description in the current data folder, or its default description when none is open.
		/// </summary>
		public static string ReplaceCustomTokens(string text)
		{
			if (string.IsNullOrEmpty(text) || text.IndexOf('%') < 0)
			{
				return text;
			}
			AccountingConnectionInfo connection = CurrentConnectionInfo.GetAccountingInfo();
			foreach (XmlElement field in FormattingService.Fields)
			{
				string token = "%" + field.GetAttribute("Token") + "%";
				if (text.Contains(token))
				{
					text = text.Replace(token, connection == null ? field.GetAttribute("Description") : new FormattingService(connection).FieldDescription(field));
				}
			}
			return text;
		}
	}
}
