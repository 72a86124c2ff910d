using System;
using System.Collections;
using System.Windows.Forms;
using Sage.Business.AOF;
using Sage.Data.AOF;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The Monthly Tasks workflow center: Payroll, Job Cost, Cash Management and General Ledger in the
	/// order their months are closed, each headed with its current month from the data folder.
	/// </summary>
	public class MonthlyTasksPage : WorkflowPage
	{
		private const string PAGE_TAG = "//MonthlyTasksPage";
		private const string CURRENT_MONTH_COMMAND = "WorkflowCentersService:GetCurrentMonthData";

		private Panel _prBox;
		private Panel _jcBox;
		private Panel _cnBox;
		private Panel _glBox;
		private Label _jobLabel;

		public MonthlyTasksPage(object workingSet) : base(workingSet)
		{
			_prBox = AddWorkflowBox(_GetText("PRBox"), "MonthlyPayroll.xml", 20, 20);
			_jcBox = AddWorkflowBox(_GetText("JCBox"), "MonthlyJobCost.xml", 330, 20);
			_cnBox = AddWorkflowBox(_GetText("CNBox"), "MonthlyCashManagement.xml", 330, 230);
			_glBox = AddWorkflowBox(_GetText("GLBox"), "MonthlyGeneralLedger.xml", 20, 230);

			AddLinePoint(_prBox, LinePoint.AnchorSide.RIGHT, AddLinePoint(_jcBox, LinePoint.AnchorSide.LEFT, null, false, false), true, false);
			AddLinePoint(_jcBox, LinePoint.AnchorSide.BOTTOM, AddLinePoint(_cnBox, LinePoint.AnchorSide.TOP, null, false, false), true, false);
			AddLinePoint(_cnBox, LinePoint.AnchorSide.LEFT, AddLinePoint(_glBox, LinePoint.AnchorSide.RIGHT, null, false, false), true, false);

			_jobLabel = new Label();
			_jobLabel.Dock = DockStyle.Bottom;
			_jobLabel.Height = 30;
			_jobLabel.Padding = new Padding(20, 0, 0, 0);
			this.Controls.Add(_jobLabel);
		}

		/// <summary>
		/// Each arrival reads the current months again; a month not set shows as such.
		/// </summary>
		public override bool OnElementActivate()
		{
			IConnectionInfo connection = EntityService.GetDefaultConnection(WorkingSetReference());
			Hashtable data = new EntityService(connection).ExecuteAndReturn(CURRENT_MONTH_COMMAND, new Hashtable(), null);

			_ShowCurrentMonth(_prBox, "PRBox", data[WorkflowCentersConstants.CurrentMonthData_PRReturnParam]);
			_ShowCurrentMonth(_jcBox, "JCBox", data[WorkflowCentersConstants.CurrentMonthData_JCReturnParam]);
			_ShowCurrentMonth(_cnBox, "CNBox", data[WorkflowCentersConstants.CurrentMonthData_CNReturnParam]);
			_ShowCurrentMonth(_glBox, "GLBox", data[WorkflowCentersConstants.CurrentMonthData_GLReturnParam]);
			_jobLabel.Text = _GetText(true.Equals(data[WorkflowCentersConstants.PJJobExists_ReturnParam]) ? "JobExists" : "NoJob");

			return base.OnElementActivate();
		}

		/// <summary>
		/// The box header reads "application: month", the month written by the CurrentMonth text.
		/// </summary>
		private void _ShowCurrentMonth(Panel box, string boxName, object month)
		{
			string sMonth = month is DateTime ? string.Format(_GetText("CurrentMonth"), month) : _GetText("NoCurrentMonth");
			// The header is the box's last control.
			box.Controls[box.Controls.Count - 1].Text = _GetText(boxName) + ": " + sMonth;
		}

		private string _GetText(string name)
		{
			return Resources.TextService.GetText(PAGE_TAG + "//" + name);
		}
	}
}
