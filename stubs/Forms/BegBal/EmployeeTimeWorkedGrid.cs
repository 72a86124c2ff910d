// Stand-in for the maker's payroll grid of time worked (Sage.Windows.Forms.CRE.Payroll.Employees): one row
// per employee and state (PREmployeeStates), where the weeks and hours worked this year are entered.
using System.Data;
using System.Windows.Forms;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.Controls.Elements;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.CRE.Payroll.Employees
{
	public class EmployeeTimeWorkedGrid : UserControl
	{
		private readonly GridDataBoundGrid _grid = new GridDataBoundGrid();

		public EmployeeTimeWorkedGrid()
		{
			_grid.Dock = DockStyle.Fill;
			_grid.EnableAddNew = false;
			_grid.EnableRemove = false;
			_grid.GridBoundColumns.AddRange(new GridBoundColumn[]
			{
				Column("EMPLOYEE", "Employee", true, null), Column("NAME", "Name", true, null), Column("STATE", "State", true, null),
				Column("WEEKS_WORKED", "Weeks Worked", false, "N0"), Column("HOURS_WORKED", "Hours Worked", false, "F")
			});
			Controls.Add(_grid);
		}

		/// <summary>Shows the table's rows in employee order; edits go to the table.</summary>
		public DataTable EmployeeStatesTable
		{
			set
			{
				SortableDataView view = new SortableDataView(new DataView(value));
				view.SetComparer("EMPLOYEE", new SectionedComparer());
				_grid.DataSource = view;
			}
		}

		/// <summary>Shows the table and keeps the grid's layout with the settings.</summary>
		public void Initialize(DataTable employeeStates, SettingsCoordinator settings)
		{
			EmployeeStatesTable = employeeStates;
			settings.Register(Name, _grid);
		}

		private static GridBoundColumn Column(string name, string header, bool readOnly, string format)
		{
			GridBoundColumn column = new GridBoundColumn();
			column.MappingName = name;
			column.HeaderText = header;
			column.ReadOnly = readOnly;
			column.StyleInfo.Format = format;
			return column;
		}
	}
}
