using System.IO;
using System.Reflection;
using Sage.Messaging;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Helpers shared by the workflow pages and their links.
	/// </summary>
	public sealed class WorkflowUtilities
	{
		/// <summary>
		/// The link files are embedded from the WorkflowPages folder of this project.
		/// </summary>
		private const string WORKFLOW_PAGES_RESOURCE_PREFIX = "Sage.Windows.Forms.CRE.WorkflowCenters.WorkflowPages.";

		private WorkflowUtilities()
		{
		}

		/// <summary>
		/// The embedded link file of the WorkflowPages folder, or null when the assembly has none by that name.
		/// </summary>
		public static Stream GetWorkflowPageResourceStream(Assembly assembly, string fileName)
		{
			return assembly.GetManifestResourceStream(WORKFLOW_PAGES_RESOURCE_PREFIX + fileName);
		}

		/// <summary>
		/// The message that asks the shell to run (or open) the task the task XML describes.
		/// </summary>
		public static string CreateExecuteTaskMessage(string taskXml)
		{
			IMessageTypeDescriptor descriptor = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK);
			descriptor.ExtendedXml = taskXml;
			return descriptor.Xml;
		}
	}
}
