/*
 * Content window that returns a new WorkflowCentersIntroFrame, bound to this window's AppShell,
 * each time it is asked for its form.
 */
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for WorkflowCentersIntroContentWindow.
	/// </summary>
	public class WorkflowCentersIntroContentWindow : FormContentWindow
	{
		public WorkflowCentersIntroContentWindow()
		{   
		}

		protected override System.Windows.Forms.Form CreateContentWindow()
		{
            return new WorkflowCentersIntroFrame(this.AppShell);
		}
	}
}
