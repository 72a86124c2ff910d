/*
 * Help link that, when executed, resolves HelpFile to a full path and opens the help topic named
 * by Link. With no help provider from the constructor it shows a scrollable popup window at
 * ScreenLocation; otherwise it hands the request to the provider. Any exception is shown in a
 * message box and not rethrown.
 */
using System;
using Sage.UI.AppShell;
using Sage.Configuration;
using Sage.UI.Help;
using System.Drawing;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for HtmlHelpLinkItem.
	/// </summary>
	public class HtmlHelpLinkItem : LinkItem
	{
		private string _sHelpFile;
		private Point _screenLocation;
		private HelpProvider _helpProvider;

		public HtmlHelpLinkItem(HelpProvider helpProvider)
		{
			_helpProvider = helpProvider;
		}

		public string HelpFile
		{
			get{return _sHelpFile;}
			set{_sHelpFile = value;}
		}

		public Point ScreenLocation
		{
			get{return _screenLocation;}
			set{_screenLocation = value;}
		}

		public override void ExecuteLink(IAppShell appShell)
		{
			try
			{	
				// The popup is placed at whatever ScreenLocation was last set; if it was never
				// set, this is Point.Empty, the screen's top-left corner.
				if (_helpProvider == null)
				{
					PopupHelpWindow popup = new PopupHelpWindow(ScreenLocation, Paths.ResolveUrl(HelpFile), Link);
					popup.VerticalScroll.Enabled = true;
					popup.Show();
				}
				else
				{
					_helpProvider.ShowHelpPage(null, Paths.ResolveUrl(HelpFile), Link);
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Exception in ExecuteLink: " + e.Message);
			}
		}
	}
}
