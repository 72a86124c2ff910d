// Stand-in for the Syncfusion data-bound grid (Syncfusion.Windows.Forms.Grid.GridDataBoundGrid and
// GridBoundColumn), built on DataGridView: each bound column is a text column over its MappingName.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public enum GridShowCurrentCellBorder
	{
		AlwaysVisible,
		GrayWhenLostFocus
	}

	public enum GridSortBehavior
	{
		None,
		SingleClick,
		DoubleClick
	}

	public class GridDataBoundGrid : DataGridView
	{
		private readonly GridBoundColumnsCollection _boundColumns;
		private GridSortBehavior _sortBehavior = GridSortBehavior.SingleClick;

		public GridDataBoundGrid()
		{
			_boundColumns = new GridBoundColumnsCollection(this);
			AutoGenerateColumns = false;
			BackgroundColor = System.Drawing.SystemColors.Window;
		}

		/// <summary>The bound columns in display order; adding or removing one shows or drops its grid column.</summary>
		public GridBoundColumnsCollection GridBoundColumns
		{
			get { return _boundColumns; }
		}

		public bool AllowDragSelectedCols
		{
			get { return AllowUserToOrderColumns; }
			set { AllowUserToOrderColumns = value; }
		}

		public bool EnableAddNew
		{
			get { return AllowUserToAddRows; }
			set { AllowUserToAddRows = value; }
		}

		public bool EnableRemove
		{
			get { return AllowUserToDeleteRows; }
			set { AllowUserToDeleteRows = value; }
		}

		public bool OptimizeInsertRemoveCells { get; set; }

		public bool UseListChangedEvent { get; set; }

		/// <summary>GrayWhenLostFocus greys the selection while the grid has not the focus.</summary>
		public GridShowCurrentCellBorder ShowCurrentCellBorderBehavior { get; set; }

		/// <summary>How a column header sorts its column: on a click, on a double-click, or not at all.</summary>
		public GridSortBehavior SortBehavior
		{
			get { return _sortBehavior; }
			set
			{
				_sortBehavior = value;
				foreach (DataGridViewColumn column in Columns)
				{
					column.SortMode = SortMode;
				}
			}
		}

		internal DataGridViewColumnSortMode SortMode
		{
			get
			{
				return _sortBehavior == GridSortBehavior.SingleClick ? DataGridViewColumnSortMode.Automatic
					: _sortBehavior == GridSortBehavior.DoubleClick ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
			}
		}

		/// <summary>The bound column shown in a grid column, or null.</summary>
		internal static GridBoundColumn GetBoundColumn(DataGridViewColumn column)
		{
			return column == null ? null : column.Tag as GridBoundColumn;
		}

		protected override void OnColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseDoubleClick(e);
			DataGridViewColumn column = Columns[e.ColumnIndex];
			if (_sortBehavior == GridSortBehavior.DoubleClick && DataSource is IBindingList && ((IBindingList)DataSource).SupportsSorting)
			{
				Sort(column, SortedColumn == column && SortOrder == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			}
		}

		/// <summary>Columns that size to their cells are sized to the rows just bound.</summary>
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
			AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		/// <summary>An edit in progress is kept when the focus moves on (e.g. to a wizard button).</summary>
		protected override void OnLeave(System.EventArgs e)
		{
			if (IsCurrentCellInEditMode)
			{
				EndEdit();
			}
			base.OnLeave(e);
		}

		protected override void OnEnter(System.EventArgs e)
		{
			DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			base.OnEnter(e);
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			if (ShowCurrentCellBorderBehavior == GridShowCurrentCellBorder.GrayWhenLostFocus)
			{
				DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
			}
			base.OnLostFocus(e);
		}
	}

	public class GridBoundColumnsCollection
	{
		private readonly GridDataBoundGrid _grid;
		private readonly List<GridBoundColumn> _columns = new List<GridBoundColumn>();

		internal GridBoundColumnsCollection(GridDataBoundGrid grid)
		{
			_grid = grid;
		}

		public int Count
		{
			get { return _columns.Count; }
		}

		public GridBoundColumn this[int index]
		{
			get { return _columns[index]; }
		}

		public void AddRange(GridBoundColumn[] columns)
		{
			foreach (GridBoundColumn column in columns)
			{
				_columns.Add(column);
				column.Column.SortMode = _grid.SortMode;
				_grid.Columns.Add(column.Column);
			}
		}

		public void Remove(GridBoundColumn column)
		{
			_columns.Remove(column);
			_grid.Columns.Remove(column.Column);
		}
	}

	/// <summary>A grid column bound to the data column MappingName.</summary>
	public class GridBoundColumn
	{
		private readonly DataGridViewTextBoxColumn _column = new DataGridViewTextBoxColumn();
		private readonly GridStyleInfo _styleInfo;

		public GridBoundColumn()
		{
			_column.Tag = this;
			_styleInfo = new GridStyleInfo(_column);
		}

		/// <summary>The grid column that shows this bound column.</summary>
		public DataGridViewTextBoxColumn Column
		{
			get { return _column; }
		}

		public string HeaderText
		{
			get { return _column.HeaderText; }
			set { _column.HeaderText = value; }
		}

		public string MappingName
		{
			get { return _column.DataPropertyName; }
			set
			{
				_column.DataPropertyName = value;
				_column.Name = value;
			}
		}

		public bool ReadOnly
		{
			get { return _column.ReadOnly; }
			set { _column.ReadOnly = value; }
		}

		public GridStyleInfo StyleInfo
		{
			get { return _styleInfo; }
		}
	}

	/// <summary>How a bound column's cells look and what they accept.</summary>
	public class GridStyleInfo
	{
		private readonly DataGridViewColumn _column;
		private readonly GridCellValidateValueInfo _validateValue = new GridCellValidateValueInfo();

		internal GridStyleInfo(DataGridViewColumn column)
		{
			_column = column;
		}

		public bool AutoSize
		{
			get { return _column.AutoSizeMode == DataGridViewAutoSizeColumnMode.AllCells; }
			set { _column.AutoSizeMode = value ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.NotSet; }
		}

		/// <summary>The cell editor; every bound column here edits in a text box.</summary>
		public string CellType { get; set; }

		public System.Type CellValueType
		{
			get { return _column.ValueType; }
			set { _column.ValueType = value; }
		}

		public bool ReadOnly
		{
			get { return _column.ReadOnly; }
			set { _column.ReadOnly = value; }
		}

		/// <summary>Whether an entry must convert to CellValueType (checked by the validation agent).</summary>
		public bool StrictValueType { get; set; }

		public bool WrapText
		{
			get { return _column.DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
			set { _column.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
		}

		public string Format
		{
			get { return _column.DefaultCellStyle.Format; }
			set { _column.DefaultCellStyle.Format = value; }
		}

		public GridCellValidateValueInfo ValidateValue
		{
			get { return _validateValue; }
		}
	}

	/// <summary>The range a numeric entry must fall in (checked by the validation agent).</summary>
	public class GridCellValidateValueInfo
	{
		public double Maximum { get; set; }

		public double Minimum { get; set; }

		public bool NumberRequired { get; set; }
	}
}
