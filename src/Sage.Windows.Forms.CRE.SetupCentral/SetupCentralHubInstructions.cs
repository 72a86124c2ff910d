using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// The instruction banner at the top of the hub: shows its content description.
	/// </summary>
	public class SetupCentralHubInstructions : UserControl
	{
		private RichTextBox _text;

		public SetupCentralHubInstructions()
		{
			_text = new RichTextBox();
			_text.BorderStyle = BorderStyle.None;
			_text.ReadOnly = true;
			_text.TabStop = false;
			_text.Dock = DockStyle.Fill;
			_text.ScrollBars = RichTextBoxScrollBars.None;
			_text.BackColor = SystemColors.Window;
			_text.ForeColor = SetupCentralResources.ForeColor;
			this.Padding = new Padding(8, 6, 8, 0);
			this.Controls.Add(_text);
		}

		/// <summary>
		/// The instruction text.
		/// </summary>
		public string ContentDescription
		{
			get { return _text.Text; }
			set { _text.Text = value ?? ""; }
		}
	}
}
