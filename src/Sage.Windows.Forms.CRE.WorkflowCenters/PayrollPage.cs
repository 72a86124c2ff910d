/*
 * Lays out the Payroll center as a two-by-two grid of boxes, each filled from its own link file:
 * arrowed lines run from setup to pay period to month end, and a dashed line without an arrow runs
 * from setup down to the learn-more box.
 */
namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The Payroll workflow center: setting up, each pay period and the month end, with help beside.
	/// </summary>
	public class PayrollPage : WorkflowPage
	{
		private const string PAGE_TAG = "//PayrollPage";

		public PayrollPage(object workingSet) : base(workingSet)
		{
			System.Windows.Forms.Panel setupBox = AddWorkflowBox(_GetText("SetupBox"), "PayrollSetup.xml", 20, 20);
			System.Windows.Forms.Panel payPeriodBox = AddWorkflowBox(_GetText("PayPeriodBox"), "PayrollPayPeriod.xml", 330, 20);
			System.Windows.Forms.Panel monthEndBox = AddWorkflowBox(_GetText("MonthEndBox"), "PayrollMonthEnd.xml", 330, 230);
			System.Windows.Forms.Panel learnMoreBox = AddWorkflowBox(_GetText("LearnMoreBox"), "PayrollLearnMore.xml", 20, 230);

			// The inner call adds the end point, which has no next point; the outer point on the
			// start box draws the line to it.
			AddLinePoint(setupBox, LinePoint.AnchorSide.RIGHT, AddLinePoint(payPeriodBox, LinePoint.AnchorSide.LEFT, null, false, false), true, false);
			AddLinePoint(payPeriodBox, LinePoint.AnchorSide.BOTTOM, AddLinePoint(monthEndBox, LinePoint.AnchorSide.TOP, null, false, false), true, false);
			AddLinePoint(setupBox, LinePoint.AnchorSide.BOTTOM, AddLinePoint(learnMoreBox, LinePoint.AnchorSide.TOP, null, false, false), false, true);
		}

		private string _GetText(string name)
		{
			return Resources.TextService.GetText(PAGE_TAG + "//" + name);
		}
	}
}
