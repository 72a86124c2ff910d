// Stand-in for the maker's grid agents (Sage.Windows.Forms.AOF): each adds one facility to the grid it is
// activated on (layout, frozen key columns, entry validation, undo, clipboard, saved layout, column
// indicators, fill-down).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls.Elements;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>Row header width, last column filling the grid, the whole text selected when a cell is edited.</summary>
	public class GridFacilitiesAgent : GridAgent
	{
		public string BufferColumn { get; set; }
		public string ControlColumns { get; set; }
		public bool FillLastColumn { get; set; }
		public string GridHelp { get; set; }
		public string RequiredColumns { get; set; }
		public int RowHeaderWidth { get; set; }
		public bool SelectAll { get; set; }

		protected override void OnActivate()
		{
			Grid.RowHeadersWidth = Math.Max(4, RowHeaderWidth);
			DataGridViewColumn last = Grid.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
			if (FillLastColumn && last != null)
			{
				last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			if (SelectAll)
			{
				Grid.EditingControlShowing += delegate(object sender, DataGridViewEditingControlShowingEventArgs e)
				{
					TextBox box = e.Control as TextBox;
					if (box != null)
					{
						Grid.BeginInvoke(new MethodInvoker(box.SelectAll));
					}
				};
			}
		}
	}

	/// <summary>Keeps the leading read-only (key) columns in view when the grid scrolls sideways.</summary>
	public class GridFreezeColumnAgent : GridAgent
	{
		protected override void OnActivate()
		{
			DataGridViewColumn column = Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			while (column != null && column.ReadOnly)
			{
				column.Frozen = true;
				column = Grid.Columns.GetNextColumn(column, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
			}
		}
	}

	/// <summary>Refuses entries a column does not accept (not a number, out of range), telling why on the row.</summary>
	public class GridValidationManagerAgent : GridAgent
	{
		public string DataTableEventController { get; set; }

		/// <summary>True: a message stays on its row until the row is valid again; false: until the edit ends.</summary>
		public bool StickMessages { get; set; }

		protected override void OnActivate()
		{
			Grid.CellValidating += delegate(object sender, DataGridViewCellValidatingEventArgs e)
			{
				string error = Check(Grid.Columns[e.ColumnIndex], Convert.ToString(e.FormattedValue));
				if (error != null)
				{
					e.Cancel = true;
				}
				Grid.Rows[e.RowIndex].ErrorText = error ?? "";
			};
			Grid.CellEndEdit += delegate(object sender, DataGridViewCellEventArgs e)
			{
				if (!StickMessages)
				{
					Grid.Rows[e.RowIndex].ErrorText = "";
				}
			};
			Grid.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e)
			{
				e.ThrowException = false;
				Grid.Rows[e.RowIndex].ErrorText = e.Exception.Message;
			};
		}

		/// <summary>Why the column refuses the text, or null.</summary>
		public static string Check(DataGridViewColumn column, string text)
		{
			GridBoundColumn bound = BoundColumn(column);
			if (bound == null || column.ReadOnly)
			{
				return null;
			}
			GridStyleInfo style = bound.StyleInfo;
			bool numeric = style.CellValueType == typeof(double) || style.CellValueType == typeof(decimal) || style.CellValueType == typeof(int);
			double value;
			if ((style.ValidateValue.NumberRequired || (style.StrictValueType && numeric))
				&& !double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value))
			{
				return string.Format("{0}: a number is required.", column.HeaderText);
			}
			if (style.ValidateValue.NumberRequired && double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value)
				&& (value < style.ValidateValue.Minimum || value > style.ValidateValue.Maximum))
			{
				return string.Format("{0}: enter a number from {1} to {2}.", column.HeaderText, style.ValidateValue.Minimum, style.ValidateValue.Maximum);
			}
			return null;
		}
	}

	/// <summary>Ctrl+Z takes back the last cell edits, Ctrl+Y does them again.</summary>
	public class GridUndoAgent : GridAgent
	{
		private readonly Stack<object[]> _undo = new Stack<object[]>();
		private readonly Stack<object[]> _redo = new Stack<object[]>();
		private object _before;

		public bool EnableRedo { get; set; }
		public bool EnableUndo { get; set; }

		protected override void OnActivate()
		{
			Grid.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e) { _before = Grid[e.ColumnIndex, e.RowIndex].Value; };
			Grid.CellEndEdit += delegate(object sender, DataGridViewCellEventArgs e)
			{
				object after = Grid[e.ColumnIndex, e.RowIndex].Value;
				if (EnableUndo && !Equals(_before, after))
				{
					_undo.Push(new object[] { Grid.Rows[e.RowIndex].DataBoundItem, Grid.Columns[e.ColumnIndex].DataPropertyName, _before, after });
					_redo.Clear();
				}
			};
			Grid.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.Control && e.KeyCode == Keys.Z && _undo.Count > 0)
				{
					Apply(_undo, _redo, 2);
				}
				else if (e.Control && e.KeyCode == Keys.Y && EnableRedo && _redo.Count > 0)
				{
					Apply(_redo, _undo, 3);
				}
			};
		}

		private void Apply(Stack<object[]> from, Stack<object[]> to, int value)
		{
			object[] edit = from.Pop();
			((System.Data.DataRowView)edit[0]).Row[(string)edit[1]] = edit[value] ?? DBNull.Value;
			to.Push(edit);
			Grid.Invalidate();
		}
	}

	public enum ClipboardEnabledOptions
	{
		Enable,
		Disable
	}

	/// <summary>Whether one clipboard command works and is offered on the grid's shortcut menu.</summary>
	public class ClipboardOptions
	{
		public ClipboardEnabledOptions EnabledOption { get; set; }
		public bool Show { get; set; }
	}

	/// <summary>Cut, copy and paste of cell blocks as tab-separated text (Ctrl+X/C/V and the shortcut menu).</summary>
	public class GridCutCopyPasteAgent : GridAgent
	{
		private readonly ClipboardOptions _copy = new ClipboardOptions(), _cut = new ClipboardOptions(), _paste = new ClipboardOptions();

		public ClipboardOptions CopyOptions { get { return _copy; } }
		public ClipboardOptions CutOptions { get { return _cut; } }
		public ClipboardOptions PasteOptions { get { return _paste; } }
		public bool IncludeHiddenColumns { get; set; }

		/// <summary>A paste of more rows than this asks first.</summary>
		public int PasteWarningRowCountThreshold { get; set; }

		protected override void OnActivate()
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			Offer(menu, _cut, "Cu&t", Keys.X, Cut);
			Offer(menu, _copy, "&Copy", Keys.C, Copy);
			Offer(menu, _paste, "&Paste", Keys.V, Paste);
			if (menu.Items.Count > 0)
			{
				Grid.ContextMenuStrip = menu;
			}
		}

		private void Offer(ContextMenuStrip menu, ClipboardOptions options, string text, Keys key, Action action)
		{
			if (options.EnabledOption != ClipboardEnabledOptions.Enable)
			{
				return;
			}
			Grid.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.Control && e.KeyCode == key && !Grid.IsCurrentCellInEditMode)
				{
					action();
					e.Handled = true;
				}
			};
			if (options.Show)
			{
				menu.Items.Add(text, null, delegate { action(); });
			}
		}

		/// <summary>The selected block: its rows top down, its columns left to right.</summary>
		private void Block(out List<int> rows, out List<DataGridViewColumn> columns)
		{
			rows = new List<int>();
			columns = new List<DataGridViewColumn>();
			foreach (DataGridViewCell cell in Grid.SelectedCells)
			{
				if (!rows.Contains(cell.RowIndex))
				{
					rows.Add(cell.RowIndex);
				}
				if (!columns.Contains(cell.OwningColumn) && (IncludeHiddenColumns || cell.OwningColumn.Visible))
				{
					columns.Add(cell.OwningColumn);
				}
			}
			rows.Sort();
			columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
		}

		private void Copy()
		{
			List<int> rows;
			List<DataGridViewColumn> columns;
			Block(out rows, out columns);
			StringBuilder text = new StringBuilder();
			foreach (int row in rows)
			{
				List<string> values = columns.ConvertAll(c => Convert.ToString(Grid[c.Index, row].FormattedValue));
				text.Append(string.Join("\t", values.ToArray())).Append("\r\n");
			}
			if (text.Length > 0)
			{
				Clipboard.SetText(text.ToString());
			}
		}

		private void Cut()
		{
			Copy();
			foreach (DataGridViewCell cell in Grid.SelectedCells)
			{
				if (!cell.ReadOnly)
				{
					cell.Value = cell.ValueType == typeof(string) ? (object)"" : DBNull.Value;
				}
			}
		}

		private void Paste()
		{
			if (Grid.CurrentCell == null || !Clipboard.ContainsText())
			{
				return;
			}
			string[] lines = Clipboard.GetText().TrimEnd('\r', '\n').Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			if (lines.Length > PasteWarningRowCountThreshold && MessageBox.Show(Grid, string.Format("Paste {0} rows?", lines.Length), "Paste", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}
			for (int i = 0; i < lines.Length && Grid.CurrentCell.RowIndex + i < Grid.RowCount; i++)
			{
				DataGridViewColumn column = Grid.CurrentCell.OwningColumn;
				foreach (string value in lines[i].Split('\t'))
				{
					DataGridViewCell cell = column == null ? null : Grid[column.Index, Grid.CurrentCell.RowIndex + i];
					if (cell != null && !cell.ReadOnly && GridValidationManagerAgent.Check(column, value) == null)
					{
						cell.Value = cell.ValueType == null || cell.ValueType == typeof(string) ? value : Convert.ChangeType(value, cell.ValueType, CultureInfo.CurrentCulture);
					}
					column = column == null ? null : Grid.Columns.GetNextColumn(column, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
				}
			}
		}
	}

	/// <summary>Keeps the grid's column layout with the working set's settings coordinator (key SettingsCoordinator).</summary>
	public class GridColumnSaverAgent : GridAgent
	{
		public string SettingsCoordinator { get; set; }

		protected override void OnActivate()
		{
			SettingsCoordinator coordinator = workingSet.GetValue(SettingsCoordinator) as SettingsCoordinator;
			if (coordinator != null)
			{
				coordinator.Register(Organizer.BucketName ?? Grid.Name, Grid);
				Grid.HandleDestroyed += delegate { coordinator.SaveSettings(); };
			}
		}
	}

	/// <summary>Marks the headers of read-only columns (lock color) and of columns next to hidden ones (hidden color).</summary>
	public class GridColumnIndicatorsAgent : GridAgent
	{
		public string ControlColumns { get; set; }
		public bool DisplayHiddenColumnIndicator { get; set; }
		public bool DisplayLockColumnIndicator { get; set; }
		public bool DisplayTip { get; set; }
		public Color HiddenIndicatorColor { get; set; }
		public Color LockIndicatorColor { get; set; }

		protected override void OnActivate()
		{
			Grid.EnableHeadersVisualStyles = false;
			List<string> hidden = new List<string>();
			foreach (DataGridViewColumn column in Grid.Columns)
			{
				if (!column.Visible)
				{
					hidden.Add(column.HeaderText);
					continue;
				}
				if (DisplayHiddenColumnIndicator && hidden.Count > 0)
				{
					column.HeaderCell.Style.ForeColor = HiddenIndicatorColor;
					column.HeaderCell.ToolTipText = DisplayTip ? "Hidden before this column: " + string.Join(", ", hidden.ToArray()) : "";
					hidden.Clear();
				}
				else if (DisplayLockColumnIndicator && column.ReadOnly)
				{
					column.HeaderCell.Style.ForeColor = LockIndicatorColor;
					column.HeaderCell.ToolTipText = DisplayTip ? column.HeaderText + " cannot be changed here." : "";
				}
			}
		}
	}

	/// <summary>Ctrl+D copies the top selected value of each enabled column down over the selected cells below it.</summary>
	public class GridFillDownAgent : GridAgent
	{
		private readonly StringCollection _columns = new StringCollection();

		public StringCollection EnabledForColumns
		{
			get { return _columns; }
		}

		protected override void OnActivate()
		{
			Grid.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.Control && e.KeyCode == Keys.D)
				{
					Dictionary<int, DataGridViewCell> top = new Dictionary<int, DataGridViewCell>();
					foreach (DataGridViewCell cell in Grid.SelectedCells)
					{
						if (!top.ContainsKey(cell.ColumnIndex) || top[cell.ColumnIndex].RowIndex > cell.RowIndex)
						{
							top[cell.ColumnIndex] = cell;
						}
					}
					foreach (DataGridViewCell cell in Grid.SelectedCells)
					{
						if (_columns.Contains(cell.OwningColumn.Name) && !cell.ReadOnly && cell != top[cell.ColumnIndex])
						{
							cell.Value = top[cell.ColumnIndex].Value;
						}
					}
					e.Handled = true;
				}
			};
		}
	}
}
