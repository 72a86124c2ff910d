/*
 * Turns one LinkItem XML element into a concrete link by switching on its LinkType attribute:
 * Task, Navigation or HtmlHelp. For a Task it first rewrites the task's ShortName in the shared
 * XML node. It then builds a TaskLinkItem whose Enabled, Visible and TaskID come from a LoadTask
 * activated on the task XML and the factory's app shell. Navigation and HtmlHelp items copy
 * attributes from the element's first child. Any failure is shown in a message box and yields
 * null, so callers must check the result.
 */
using System;
using System.Xml;
using System.Reflection;
using Sage.AOF;
using Sage.UI.AppShell;
using Sage.UI.Help;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItemFactory.
	/// </summary>
	public class LinkItemFactory
	{
		private const string REPORT_STRING = " Report";
		private const string INQUIRY_STRING = " Inquiry";

		private const string LINK_TYPE_KEY = "LinkType";
		private const string TASK_TYPE = "Task";
		private const string NAVIGATION_TYPE = "Navigation";
		private const string HELP_TYPE = "Help";
		private const string HTML_HELP_TYPE = "HtmlHelp";
		private const string SHORT_NAME_KEY = "ShortName";
		private const string LINK_NAME_KEY = "LinkName";
		private const string FOLDER_PATH_KEY = "FolderPath";
		private const string HELP_KEYWORD_KEY = "HelpKeyword";
		private const string HELP_FILE_KEY = "HelpFile";
		private const string TS_DESKTOP_TASKS = "tsDesktopTasks";
		private const string ASSEMBLY_KEY = "Assembly";
		private const string WSREPORT_TYPE = "WSReport";
		private const string WSINQUIRY_TYPE = "WSInquiry";
		private const string WINDOW_STRATEGY_KEY = "WindowStrategy";

		private IAppShell _appShell;

		public LinkItemFactory(IAppShell appShell)
		{
			_appShell = appShell;
		}

		public LinkItem CreateLinkItem(XmlNode linkItemNode)
		{
			// Passes no help provider, so HtmlHelp items made through this overload open their own
			// popup window.
			return CreateLinkItem(linkItemNode, null);
		}

		public LinkItem CreateLinkItem(XmlNode linkItemNode, HelpProvider helpProvider)
		{
			try
			{
				LinkItem linkItem = null;
				XmlAttributeCollection attributeCollection = linkItemNode.Attributes;
				XmlNode linkTypeAttribute = attributeCollection.GetNamedItem(LINK_TYPE_KEY);
				// A missing LinkType attribute makes GetNamedItem return null, so InnerText
				// throws; the catch below turns that into a message box and a null result.
				string linkType = linkTypeAttribute.InnerText;

				switch (linkType)
				{
					case TASK_TYPE:
						// This must run before _CreateTaskLinkItem, because that method reads
						// ShortName and copies InnerXml. Both the label text and the task XML then
						// carry the added suffix.
						_SetupReportsInquiriesTask(linkItemNode);
						linkItem= _CreateTaskLinkItem(linkItemNode);
						break;
					case NAVIGATION_TYPE:
						// Navigation and help data live on the first child element, not on the
						// LinkItem element itself.
						linkItem = _CreateNavigationLinkItem(linkItemNode.FirstChild);
						break;
					case HTML_HELP_TYPE:
						linkItem = _CreateHtmlHelpLinkItem(linkItemNode.FirstChild, helpProvider);
						break;
					default:
						// A LinkType of "Help", or any other value not listed above, ends up here
						// and yields null after the message box.
						string sMessage = "TaskLinkFactory.CreateLinkItem() Invalid LinkType: " + linkType;
						throw new InvalidOperationException( sMessage );
				}

				return linkItem;
			}
			catch (Exception e)
			{
				// Null tells the caller to skip this node. For example, TaskLinkListBox adds no
				// label for it.
				System.Windows.Forms.MessageBox.Show("Exception in CreateLinkItem: " + e.Message);
				return null;
			}
		}

		private LinkItem _CreateTaskLinkItem(XmlNode taskLinkItemNode)
		{
			TaskLinkItem taskItem = new TaskLinkItem();
			// Expected shape: LinkItem > task element, whose last child carries the ShortName
			// attribute; a missing piece throws and ends in the null result above.
			XmlNode taskNode = taskLinkItemNode.FirstChild;
			taskItem.Text = taskNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText;
			// Link keeps the whole inner XML of the LinkItem element; TaskLinkItem later builds
			// its execute message from it.
			taskItem.Link = taskLinkItemNode.InnerXml;
			LoadTask task = new LoadTask();
			task.TaskXml = taskItem.Link;
			task.AppShell = _appShell;
			WorkingSet workingSet = new WorkingSet();
			// The flags and TaskID below are read from the task only after Activate has run with a
			// new, empty WorkingSet.
			task.Activate(workingSet);

			taskItem.Enabled = task.Enabled;

			taskItem.Visible = task.Visible;
			
			taskItem.TaskID = task.TaskID;

			return taskItem;
		}

		private LinkItem _CreateNavigationLinkItem(XmlNode navNode)
		{
			NavigationLinkItem navItem = new NavigationLinkItem();
			navItem.Text = navNode.Attributes.GetNamedItem(LINK_NAME_KEY).InnerText;
			navItem.Link = navNode.Attributes.GetNamedItem(FOLDER_PATH_KEY).InnerText;

			return navItem;
		}

		private LinkItem _CreateHtmlHelpLinkItem(XmlNode htmlHelpNode, HelpProvider helpProvider)
		{
			HtmlHelpLinkItem htmlItem = new HtmlHelpLinkItem(helpProvider);
			htmlItem.Text = htmlHelpNode.Attributes.GetNamedItem(LINK_NAME_KEY).InnerText;
			htmlItem.Link = htmlHelpNode.Attributes.GetNamedItem(HELP_KEYWORD_KEY).InnerText;
			htmlItem.HelpFile = htmlHelpNode.Attributes.GetNamedItem(HELP_FILE_KEY).InnerText;

			return htmlItem;
		}

		/// <summary>
		/// We set up the XmlNode so that reports and inquiries come up with the correct windows
		/// strategy and the .ShortName value (which will eventually be the actual task .Title) appended
		/// with the word "Report" or "Inquiry"
		/// </summary>
		/// <param name="taskLinkItemNode"></param>
		private void _SetupReportsInquiriesTask(XmlNode taskLinkItemNode)
		{
			//get the taskNode so we can access the information we need
			XmlNode taskNode = taskLinkItemNode.FirstChild;
			// Only tasks whose Assembly attribute equals tsDesktopTasks are changed; a task
			// element with no Assembly attribute throws here.
			if (TS_DESKTOP_TASKS == taskNode.Attributes.GetNamedItem(ASSEMBLY_KEY).InnerText)
			{
				//value holders for properties we concern ourselves with
				XmlNode windowStrategyNode = taskNode.LastChild.Attributes.GetNamedItem(WINDOW_STRATEGY_KEY);

				// Tasks without a WindowStrategy attribute keep their ShortName unchanged.
				if (windowStrategyNode != null)
				{
					if (WSREPORT_TYPE == windowStrategyNode.InnerText)
					{
						// The edit is made in the XML node itself, so the EndsWith check stops a
						// second pass from doubling the suffix. For example, "Summary" becomes
						// "Summary Report", and a second pass leaves it as "Summary Report".
						if (!taskNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText.EndsWith(REPORT_STRING))
						{
							taskNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText += REPORT_STRING;
						}
					}
					else if (WSINQUIRY_TYPE == windowStrategyNode.InnerText)
					{
						if (!taskNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText.EndsWith(INQUIRY_STRING))
						{
							taskNode.LastChild.Attributes.GetNamedItem(SHORT_NAME_KEY).InnerText += INQUIRY_STRING;
						}
					}
				}
			}
		}
	}
}
