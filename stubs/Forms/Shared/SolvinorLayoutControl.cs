// Stand-in for the maker's window layout controls (Sage.Windows.Forms.CRE.Shared.SolvinorLayoutControl and
// Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl): an application title band over a frame that
// has an optional content description area, the content area and a command bar at the bottom.
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.CommonLayoutControls;

namespace Sage.Windows.Forms.CRE.Shared
{
	public class SolvinorLayoutControl : UserControl
	{
		private readonly Label _title = new Label();
		private readonly FrameLayoutControl _frame = new FrameLayoutControl();

		public SolvinorLayoutControl()
		{
			_title.Dock = DockStyle.Top;
			_title.Height = 32;
			_title.Font = new Font("Arial", 14f, FontStyle.Bold);
			_title.ForeColor = Color.White;
			_title.BackColor = Color.FromArgb(130, 115, 100);
			_title.TextAlign = ContentAlignment.MiddleLeft;
			_frame.Dock = DockStyle.Fill;
			Controls.Add(_frame);
			Controls.Add(_title);
		}

		public string ApplicationTitle
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public FrameLayoutControl FrameLayoutControl
		{
			get { return _frame; }
		}
	}
}

namespace Sage.Windows.Forms.CommonLayoutControls
{
	public class FrameLayoutControl : UserControl
	{
		private readonly Label _description = new Label();
		private readonly Panel _content = new Panel();
		private readonly Panel _commandBar = new Panel();

		public FrameLayoutControl()
		{
			_description.Dock = DockStyle.Top;
			_content.Dock = DockStyle.Fill;
			_commandBar.Dock = DockStyle.Bottom;
			Controls.Add(_content);
			Controls.Add(_commandBar);
			Controls.Add(_description);
		}

		/// <summary>Fills the content area.</summary>
		public Control ContentAreaControl
		{
			get { return _content.Controls.Count > 0 ? _content.Controls[0] : null; }
			set { Place(_content, value); }
		}

		/// <summary>Fills the command bar; its parent is the bar, whose height the caller may set.</summary>
		public Control FrameControlAreaControl
		{
			get { return _commandBar.Controls.Count > 0 ? _commandBar.Controls[0] : null; }
			set { Place(_commandBar, value); }
		}

		public bool ShowContentDescriptionArea
		{
			get { return _description.Visible; }
			set { _description.Visible = value; }
		}

		private static void Place(Panel area, Control control)
		{
			area.Controls.Clear();
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				area.Controls.Add(control);
			}
		}
	}
}
