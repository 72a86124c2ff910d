// Stand-in for the maker's screen agents (Sage.Windows.Forms.AOF.STO): control set-up from the data
// dictionary, and cell styles (read-only, colour) given to the rows a criterion selects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.CRE;
using Sage.Data.CRE;
using Sage.Data.MetaData;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.STO
{
	/// <summary>
	/// Sets up the controls of a container (working-set key ControlContainer) that the extender (key
	/// ControlExtender) ties to a dictionary table: the columns' types and lengths, and the custom field
	/// descriptions in their headers (%Token% or %code).
	/// </summary>
	public class ControlInitializationAgent : Agent, IDisposable
	{
		public enum MetaDataSource
		{
			SageData
		}

		public string ControlContainer { get; set; }
		public string ControlExtender { get; set; }
		public string InstanceName { get; set; }
		public MetaDataSource MetaDataConnectionType { get; set; }

		protected override void OnActivate()
		{
			Setup((AgentControlExtender)workingSet.GetValue(ControlExtender), (Control.ControlCollection)workingSet.GetValue(ControlContainer));
		}

		private void Setup(AgentControlExtender extender, Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				string source = extender.GetSourceTableName(control);
				IMetaDataTable meta = string.IsNullOrEmpty(source) ? null : new MetaDataLoader().GetMetaData(source, MetaDataLoader.ConnectionType.Accounting);
				GridDataBoundGrid grid = control as GridDataBoundGrid;
				if (meta != null && grid != null)
				{
					for (int i = 0; i < grid.GridBoundColumns.Count; i++)
					{
						GridBoundColumn column = grid.GridBoundColumns[i];
						column.HeaderText = ReplaceTokens(column.HeaderText);
						Apply(meta[column.MappingName], column.Column, extender.DataTable);
					}
				}
				else if (meta != null && control is TextBox && meta[extender.GetColumnName(control) ?? ""] != null)
				{
					((TextBox)control).MaxLength = meta[extender.GetColumnName(control)].ColumnSize;
				}
				Setup(extender, control.Controls);
			}
		}

		private static void Apply(IDataField field, DataGridViewTextBoxColumn column, DataTable table)
		{
			if (field == null)
			{
				return;
			}
			column.ValueType = column.ValueType ?? field.DataType;
			if (field.DataType == typeof(string) && field.ColumnSize > 0)
			{
				column.MaxInputLength = field.ColumnSize;
				if (table != null && table.Columns.Contains(field.Name))
				{
					table.Columns[field.Name].MaxLength = field.ColumnSize;
				}
			}
		}

		private string ReplaceTokens(string text)
		{
			AccountingConnectionInfo connection = workingSet.GetValue("AccountingConnection") as AccountingConnectionInfo ?? CurrentConnectionInfo.GetAccountingInfo();
			if (connection == null || string.IsNullOrEmpty(text))
			{
				return text;
			}
			FormattingService formatting = new FormattingService(connection);
			return Regex.Replace(formatting.ReplaceDescriptions(text), @"%(\d+)", delegate(Match m)
			{
				DataRow[] whole = formatting.GetSectionsForFieldCode(int.Parse(m.Groups[1].Value)).Select("Section = 0");
				return whole.Length > 0 ? whole[0]["Description"].ToString() : m.Value;
			});
		}

		public void Dispose()
		{
		}
	}

	/// <summary>A style for the cells of the named columns in the rows the criterion (a DataView filter) selects.</summary>
	public class StyleFilter
	{
		private readonly CellStyle _style = new CellStyle();
		private readonly StringCollection _columns = new StringCollection();

		public string Criteria { get; set; }

		public CellStyle Style
		{
			get { return _style; }
		}

		public StringCollection ColumnSet
		{
			get { return _columns; }
		}

		public class CellStyle
		{
			public bool ReadOnly { get; set; }
			public Color BackColor { get; set; }
		}
	}

	/// <summary>Gives the grid (key Grid) the styles of the StyleFilter list (key StyleCriteria) whenever its rows are bound.</summary>
	public class GridDynamicStyleSetupAgent : Agent
	{
		private DataGridView _grid;
		private IList _filters;

		public string Grid { get; set; }
		public string InstanceName { get; set; }
		public string StyleCriteria { get; set; }

		protected override void OnActivate()
		{
			_grid = (DataGridView)workingSet.GetValue(Grid);
			_filters = (IList)workingSet.GetValue(StyleCriteria);
			_grid.DataBindingComplete += delegate { Apply(); };
			Apply();
		}

		private void Apply()
		{
			Dictionary<StyleFilter, HashSet<DataRow>> selected = new Dictionary<StyleFilter, HashSet<DataRow>>();
			foreach (DataGridViewRow row in _grid.Rows)
			{
				DataRowView item = row.DataBoundItem as DataRowView;
				foreach (StyleFilter filter in _filters)
				{
					if (item == null)
					{
						continue;
					}
					if (!selected.ContainsKey(filter))
					{
						selected[filter] = new HashSet<DataRow>(item.Row.Table.Select(filter.Criteria));
					}
					foreach (string column in filter.ColumnSet)
					{
						if (selected[filter].Contains(item.Row) && _grid.Columns.Contains(column))
						{
							row.Cells[column].ReadOnly |= filter.Style.ReadOnly;
							row.Cells[column].Style.BackColor = filter.Style.BackColor;
						}
					}
				}
			}
		}
	}
}
