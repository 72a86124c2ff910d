// Stand-in for the maker's sortable data view and sectioned ID comparer (Sage.Windows.Forms.AOF): a
// bindable list of a DataView's rows that sorts with a comparer per column; edits go straight to the rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;

namespace Sage.Windows.Forms.AOF
{
	public class SortableDataView : BindingList<DataRowView>, ITypedList
	{
		private readonly DataView _view;
		private readonly Dictionary<string, IComparer> _comparers = new Dictionary<string, IComparer>();
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;

		public SortableDataView(DataView view)
		{
			_view = view;
			foreach (DataRowView row in view)
			{
				Add(row);
			}
			AllowNew = false;
		}

		/// <summary>Sorts the column's values with the comparer from now on; the first comparer set orders the rows at once.</summary>
		public void SetComparer(string column, IComparer comparer)
		{
			_comparers[column] = comparer;
			if (_sortProperty == null)
			{
				ApplySortCore(GetItemProperties(null)[column], ListSortDirection.Ascending);
			}
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return _view.Table.TableName;
		}

		/// <summary>The view's columns; a value set through them is written to its row at once.</summary>
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (DataColumn column in _view.Table.Columns)
			{
				properties.Add(new RowProperty(column));
			}
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return _sortProperty != null; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return _sortProperty; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return _sortDirection; }
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			IComparer comparer;
			if (!_comparers.TryGetValue(prop.Name, out comparer))
			{
				comparer = Comparer.Default;
			}
			List<DataRowView> rows = (List<DataRowView>)Items;
			rows.Sort(delegate(DataRowView a, DataRowView b)
			{
				object x = a[prop.Name], y = b[prop.Name];
				int result = x is DBNull ? (y is DBNull ? 0 : -1) : y is DBNull ? 1 : comparer.Compare(x, y);
				return direction == ListSortDirection.Ascending ? result : -result;
			});
			_sortProperty = prop;
			_sortDirection = direction;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			_sortProperty = null;
		}

		private class RowProperty : PropertyDescriptor
		{
			private readonly DataColumn _column;

			public RowProperty(DataColumn column) : base(column.ColumnName, null)
			{
				_column = column;
			}

			public override Type ComponentType
			{
				get { return typeof(DataRowView); }
			}

			public override bool IsReadOnly
			{
				get { return _column.ReadOnly; }
			}

			public override Type PropertyType
			{
				get { return _column.DataType; }
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				return ((DataRowView)component).Row[_column];
			}

			public override void ResetValue(object component)
			{
			}

			public override void SetValue(object component, object value)
			{
				((DataRowView)component).Row[_column] = value ?? DBNull.Value;
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Compares IDs made of sections (runs of digits or of other characters, e.g. "10-200" or "A12"):
	/// section by section, digits by their number, the rest as text ignoring case and padding.
	/// </summary>
	public class SectionedComparer : IComparer
	{
		private static readonly Regex Section = new Regex(@"\d+|[^\d\s\-\.]+");

		public int Compare(object x, object y)
		{
			MatchCollection a = Section.Matches(Convert.ToString(x)), b = Section.Matches(Convert.ToString(y));
			for (int i = 0; i < a.Count && i < b.Count; i++)
			{
				decimal m, n;
				int result = decimal.TryParse(a[i].Value, out m) && decimal.TryParse(b[i].Value, out n)
					? m.CompareTo(n) : string.Compare(a[i].Value, b[i].Value, StringComparison.OrdinalIgnoreCase);
				if (result != 0)
				{
					return result;
				}
			}
			return a.Count.CompareTo(b.Count);
		}
	}
}
