// Stand-in for the maker's grid agent framework (Sage.Windows.Forms.AOF, .Design): the control extender
// that ties controls to data columns, the organizer that activates a grid's agents over a working set,
// and the base of the grid agents.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Sage.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>Names, per control, the data column it shows and the table it comes from.</summary>
	public class AgentControlExtender : Component, ISupportInitialize
	{
		private readonly Hashtable _sourceTables = new Hashtable();
		private readonly Hashtable _columns = new Hashtable();

		/// <summary>The data table the controls are bound to (see UseDataTable).</summary>
		public DataTable DataTable { get; private set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void SetColumnName(Control control, string column)
		{
			_columns[control] = column;
		}

		public string GetColumnName(Control control)
		{
			return _columns[control] as string;
		}

		/// <summary>For a grid the mapping names are its bound columns', so only the column name is kept.</summary>
		public void SetMappingName(Control control, string mappingName)
		{
		}

		/// <summary>The data dictionary table that describes the control's data.</summary>
		public void SetSourceTableName(Control control, string table)
		{
			_sourceTables[control] = table;
		}

		public string GetSourceTableName(Control control)
		{
			return _sourceTables[control] as string;
		}

		public void SetTableName(Control control, string table)
		{
		}

		public void UseDataTable(DataTable table)
		{
			DataTable = table;
		}
	}

	/// <summary>An agent the organizer activates on its grid.</summary>
	public abstract class GridAgent : Agent
	{
		public string InstanceName { get; set; }

		/// <summary>The grid the organizer activates this agent on.</summary>
		protected GridDataBoundGrid Grid { get; private set; }

		/// <summary>The organizer that activates this agent.</summary>
		protected Design.GridAgentOrganizer Organizer { get; private set; }

		internal void Attach(Design.GridAgentOrganizer organizer)
		{
			Organizer = organizer;
			Grid = organizer.Grid;
		}

		/// <summary>The bound column a grid column shows, or null.</summary>
		protected static GridBoundColumn BoundColumn(DataGridViewColumn column)
		{
			return GridDataBoundGrid.GetBoundColumn(column);
		}
	}
}

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// Activates the agents of its pipeline, in order, on one grid: first it publishes the grid's column
	/// lists in the working set (RequiredColumnsName: the columns the grid must keep; ControlColumnsName:
	/// the columns it shows).
	/// </summary>
	public class GridAgentOrganizer : Component, ISupportInitialize
	{
		private readonly List<Agent> _pipeline = new List<Agent>();
		private readonly StringCollection _requiredColumns = new StringCollection();

		/// <summary>The working set the agents are activated over.</summary>
		public WorkingSet workingSet;

		public GridAgentOrganizer(IContainer container)
		{
			container.Add(this);
		}

		public List<Agent> ActivationPipeline
		{
			get { return _pipeline; }
		}

		/// <summary>The name the grid's layout is kept under by its settings coordinator.</summary>
		public string BucketName { get; set; }

		public string ControlColumnsName { get; set; }

		/// <summary>False: activated by EndInit once a working set is set; true: only by Activate.</summary>
		public bool DelayActivation { get; set; }

		public GridDataBoundGrid Grid { get; set; }

		public string GridName { get; set; }

		public StringCollection RequiredColumns
		{
			get { return _requiredColumns; }
		}

		public string RequiredColumnsName { get; set; }

		public string SettingsCoordinatorName { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (!DelayActivation && workingSet != null)
			{
				Activate();
			}
		}

		public void Activate()
		{
			StringCollection shown = new StringCollection();
			foreach (DataGridViewColumn column in Grid.Columns)
			{
				shown.Add(column.Name);
			}
			workingSet.SetValue(RequiredColumnsName, _requiredColumns);
			workingSet.SetValue(ControlColumnsName, shown);
			foreach (Agent agent in _pipeline)
			{
				if (agent is GridAgent)
				{
					((GridAgent)agent).Attach(this);
				}
				agent.Activate(workingSet);
			}
		}
	}
}
