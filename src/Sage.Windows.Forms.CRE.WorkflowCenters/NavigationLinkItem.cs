using System;
using Sage.Messaging;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for NavigationLinkItem.
	/// </summary>
	public class NavigationLinkItem : LinkItem
	{
		public NavigationLinkItem()
		{
		}

		/// <summary>
		/// Expands the catalog tree along the path written as [!Name] segments in Link, then
		/// selects the last match. Errors show a message box.
		/// </summary>
		public override void ExecuteLink(IAppShell appShell)
		{
			try
			{
			    //11.1 - Added to fix bug #324859. When the Catalog is collapsed and you click on a link from the Workflow center
				//that wants to open a particular catalog items. The window opened that catalog items contents and then subsequently
				//closes. This is because the menu isn't actually expanded, so it thinks that its not a modal dialog and so it 
				//closes as soon as it opens. By expanding it, it won't happen.
				if(!appShell.Catalog.Tree.Visible)
				{
					// The catalog is toggled open first because a collapsed catalog closed the
					// opened item again right away.
					IMessageTypeDescriptor messageDescriptor = new MessageTypeDescriptor("TOGGLE_CATALOG_MENU");
					appShell.LocalMessageBoard.SendMessage(messageDescriptor.Xml, null);
				}

				string strLink = Link;

				//I suppose we could hard code this nonsense, but the regular expression code is worthy of
				//some credit, too.

				if (strLink != null)
				{
					// Matches segments such as "[!Payroll]". Substring(2, Length-3) removes the
					// leading "[!" and the trailing "]", giving "Payroll".
					System.Text.RegularExpressions.Regex includeRegex = new System.Text.RegularExpressions.Regex("\\x5b!\\w+[^\\x5d]+\\x5d");
			
					System.Text.RegularExpressions.MatchCollection matches = includeRegex.Matches(strLink);

					System.Windows.Forms.TreeNodeCollection tempTreeNodeCollection = appShell.Catalog.Tree.Nodes;

					for (int iIndex = 0; iIndex < matches.Count; ++iIndex)
					{
						string zMatch = matches[iIndex].Value;
						zMatch = zMatch.Substring(2, zMatch.Length - 3);

						if (tempTreeNodeCollection != null)
						{
							foreach (System.Windows.Forms.TreeNode currentNode in tempTreeNodeCollection)
							{
								if (currentNode.Text == zMatch)
								{
									// Every matched node except the last is expanded so the search
									// can go down into its children.
									if (iIndex < matches.Count - 1)
									{
										currentNode.Expand();
									}
									//Highlights the node:
									appShell.Catalog.Tree.SelectedNode = currentNode;
									//Opens the node contents:
									appShell.Catalog.Tree.SelectedNode.Expand();
									//Selects the item that was clicked in the WorkflowCenters page.
									appShell.Catalog.Tree.Select();
									// The next segment is searched only among this node's
									// children. A segment with no match leaves the search at the
									// same level.
									tempTreeNodeCollection = currentNode.Nodes;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}
	}
}
