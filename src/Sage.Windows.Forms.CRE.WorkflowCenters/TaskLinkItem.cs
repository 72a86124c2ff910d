/*
 * Task link whose execution posts a message built from Link, the task XML captured by the factory,
 * to the app shell's local message board. It does not wait for the task to run. Any exception is
 * shown in a message box.
 */
using System;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for TaskLinkItem.
	/// </summary>
	public class TaskLinkItem : LinkItem
	{
		private string _sTaskID = "";
		public TaskLinkItem()
		{
		}

		public string TaskID
		{
			get{return _sTaskID;}
			set{_sTaskID = value;}
		}

		public override void ExecuteLink(Sage.UI.AppShell.IAppShell appShell)
		{
			try
			{
				appShell.LocalMessageBoard.PostMessage(WorkflowUtilities.CreateExecuteTaskMessage(Link),null, new Sage.Messaging.PostMessageReturnImpl());
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Exception in ExecuteLink: " + ex.Message);
			}
		}
	}
}
