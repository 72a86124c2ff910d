using System;
using System.IO;
using System.Xml;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.Business.CRE.SetupCentral;


namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Unnamed navigator task (i.e., no task entry in Milestones.xml) launched by the Setup Central
	/// window. Simply launches browser page href'd in appropriate shortcut attribute in Milestones.xml
	/// for this task.
	/// </summary>
	public class ChecklistTaskLauncher : IDisposable
	{
		#region Member Variables
		private IAppShell _appShell = null;
		private ConfigurationService _config = new ConfigurationService();
		private SetupCentralResources _resources = new SetupCentralResources();
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new <see cref="ChecklistTaskLauncher"/>.
		/// </summary>
		/// <param name="appShell"><see cref="IAppShell"/> instance.</param>
		public ChecklistTaskLauncher(IAppShell appShell)
		{
			_appShell = appShell;
		}
		/// <summary>
		/// Destructor to ensure all unmanaged resources are released.
		/// </summary>
		~ChecklistTaskLauncher()
		{
			Dispose(false);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Launches checklist page URL for the specified task as defined by the Milestones.xml file
		/// </summary>
		/// <param name="strTaskId">The task id.</param>
		public void LaunchChecklist(string strTaskId)
		{
			// A task with no configuration entry launches nothing.
			XmlNode inodeRoot = _config.GetTaskConfiguration(strTaskId);
			if(inodeRoot != null)
			{
				XmlNodeReader xmlReader = new XmlNodeReader(inodeRoot);				
				// MoveToContent positions the reader on the task element, so the attribute lookups
				// below read that node's attributes. A missing or empty Checklist attribute
				// launches nothing.
				xmlReader.MoveToContent();
				//get the appropriate shortcut node and pass it this task's internal title name

				if(((xmlReader["Checklist"] != null) && (xmlReader["Checklist"].Length > 0)))
				{
					// A missing Title attribute concatenates as empty, so the page title becomes "
					// Required Information".
					LaunchPage(xmlReader["Checklist"], xmlReader["Title"]+" Required Information");
				}
			}
		}

		/// <summary>
		/// Launches a checklist page using the specified short name of the page to launch (relative to the
		/// installation folder). To launch the page with a fully qualified path, the calling module must
		/// give file protocol specific short name, i.e., start with file://
		/// </summary>
		/// <param name="strPage">Short name of the page to launch.</param>
		/// <param name="strTitle">Title of the launched page.</param>
		public void LaunchPage(string strPage, string strTitle)
		{
			// Without a shell or a page name, nothing is sent.
			if(_appShell != null && strPage.Length > 0)
			{
				//get app folder
				string strChmFileFullPath = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "SetupCentralGeneralInfo.chm");

				//format url w/ file protocol (forces file to launch in a browser)
				string strURL = String.Format(_resources.GetString("ChecklistPageURL"), strChmFileFullPath, strPage);

				//Build the web link XML descriptor with the URL
				IMessageTypeDescriptor mtdEntry = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
				// The DesktopWebLink resource receives the page as {0}, the URL as {1} and the
				// title as {2}. The resource text must use that order.
				mtdEntry.ExtendedXml = String.Format(_resources.GetString("DesktopWebLink"), strPage, strURL, strTitle);
				//Send execute task message
				_appShell.LocalMessageBoard.SendMessage(mtdEntry.Xml, null);
			}
		}
		#endregion


		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// Cleanup is already done, so the finalizer need not run.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Only the explicit Dispose path releases _resources. The finalizer path leaves
			// managed objects alone.
			if( disposing && _resources != null) {_resources.Dispose();}
		}
		#endregion
	}
}
