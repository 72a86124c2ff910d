using System.Windows.Forms;

using Sage.Windows.Forms.CRE.SetupCentral; // for SetupCentralFrame

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// This class provides an AppShell content window for the SetupCentralFrame
	/// user control.
	/// </summary>
	public class SetupCentralContentWindow : Sage.UI.AppShell.FormContentWindow
	{
        private SetupCentralFrame _form;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SetupCentralContentWindow()
		{
			// Name and What's This help are set before the base class builds the content window.
			base.Name = "Setup Central";
			base.EnableWhatsThisHelp = true;
		}

		/// <summary>
		/// Factory method to create an instance of SetupCentralFrame.
		/// </summary>
		/// 
		/// <returns>An instance of the new form that contains the "Setup Central Frame" user control.</returns>
		protected override Form CreateContentWindow()
		{
			// The frame is kept so that close checks and close notices can be passed on to it.
			_form = new SetupCentralFrame(this.AppShell);
			return _form;
		}

		/// <summary>
		/// Called when the content window containing the SetupCentralFrame user control is about
		/// to close, to determine if all launched tasks are done running. This method will query
		/// the currently launched task, if there is one, to see if it is ready to close. Launched
		/// tasks and their frame form will be given the chance to cancel out of this method and
		/// stay open, if they so desire.
		/// </summary>
		/// <returns>True if allowed to close; false otherwise.</returns>
		protected override bool OnCanClose()
		{
			// The base class can veto closing first. The frame is asked only when the base allows
			// it, so a base veto is never overridden.
			bool retVal = base.OnCanClose();

			if (retVal == true && _form != null)
			{
				retVal = _form.CanClose();
			}

			return retVal;
		}

		/// <summary>
		/// Called when the content window containing the SetupCentralFrame user control
		/// is closing. This method notifies any launched tasks that the window is going
		/// away, and allows them to save any transient information, if they desire to.
		/// </summary>
		/// <param name="formClosed">True if method was called by applications UI thread, false otherwise</param>
		protected override void OnClose(bool formClosed)
		{
			if (_form != null)
			{
				// Launched tasks are told about the close before the base class tears the window
				// down. The reference is then cleared so later calls skip the frame.
				_form.OnContentWindowClose();
			}

			base.OnClose (formClosed);
			_form	= null;
		}
	}
}
