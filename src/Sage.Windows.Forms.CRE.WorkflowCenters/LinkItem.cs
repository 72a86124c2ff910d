/*
 * Base for clickable workflow links. It holds display text, a Link payload whose meaning depends
 * on the subclass, and Enabled and Visible flags, which default to true. The base ExecuteLink does
 * nothing, so each subclass supplies the action.
 */
using Sage.UI.AppShell;
using Sage.UI.Help;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItem.
	/// </summary>
	public abstract class LinkItem
	{
		private string _sText = "";
		private string _sLink = "";
		private bool _bEnabled = true;
		private bool _bVisible = true;

		public LinkItem()
		{
		}

		//Property added to resolve tokens found in catalog link text.
		public string Text
		{
			// The raw text stays in _sText and custom tokens are replaced on every read, so
			// ToString and labels always show the replaced form.
			get{return Sage.Business.CRE.GlobalUtilities.ReplaceCustomTokens(_sText);}
			set{_sText = value;}
		}

		public string Link
		{
			get{return _sLink;}
			set{_sLink = value;}
		}

		public bool Enabled
		{
			get{return _bEnabled;}
			set{_bEnabled = value;}
		}

		public bool Visible
		{
			get{return _bVisible;}
			set{_bVisible = value;}
		}

		public override string ToString()
		{
			return Text;
		}

		public virtual void ExecuteLink(IAppShell appShell)
		{
		}
	}
}
