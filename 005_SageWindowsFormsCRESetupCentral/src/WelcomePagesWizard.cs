using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// MINIMAL first-run host, only so that the frame builds and a first run reaches the hub: it shows
	/// the welcome text with Continue (WelcomePagesCompleted) and Finish Later (FinishLater). The
	/// first-run pages and elements are not run yet; the first-run issue replaces this class.
	/// </summary>
	public class WelcomePagesWizard : UserControl
	{
		private SetupCentralResources _resources = new SetupCentralResources();

		public event EventHandler WelcomePagesCompleted;

		public event EventHandler FinishLater;

		public WelcomePagesWizard(Sage.AOF.WorkingSet workingSet)
		{
			Label text = new Label();
			text.Dock = DockStyle.Fill;
			text.Padding = new Padding(16);
			text.Text = _resources.GetText("//WelcomePages/WelcomePage/Description");
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 40;
			Button finishLater = new Button();
			finishLater.Text = "F&inish Later";
			finishLater.Click += delegate { if (FinishLater != null) FinishLater(this, EventArgs.Empty); };
			Button next = new Button();
			next.Text = "&Continue";
			next.Click += delegate { if (WelcomePagesCompleted != null) WelcomePagesCompleted(this, EventArgs.Empty); };
			buttons.Controls.Add(finishLater);
			buttons.Controls.Add(next);
			Controls.Add(text);
			Controls.Add(buttons);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_resources.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
