using System.Drawing;
using System.Windows.Forms;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The base of a workflow center page: boxes, each a header over a TaskLinkListBox on one link file,
	/// joined by lines drawn from LinePoint to LinePoint when the page paints.
	/// </summary>
	public class WorkflowPage : UIElementsBase
	{
		private const string APP_SHELL_KEY = "AppShell";
		private const int BOX_WIDTH = 250;
		private const int HEADER_HEIGHT = 25;

		private IAppShell _appShell;
		private WorkflowCentersResources _resources = new WorkflowCentersResources();

		public WorkflowPage(object workingSet) : base(workingSet)
		{
			_appShell = WorkingSetReference().GetValue(APP_SHELL_KEY) as IAppShell;
			this.AutoScroll = true;
			this.BackColor = Color.White;
			this.Paint += new PaintEventHandler(this.WorkflowPage_Paint);
		}

		protected WorkflowCentersResources Resources
		{
			get{return _resources;}
		}

		/// <summary>
		/// Adds a box at the location; its TaskLinkListBox sets the box height to fit the links when it loads.
		/// </summary>
		protected Panel AddWorkflowBox(string title, string xmlLinkFile, int x, int y)
		{
			Panel box = new Panel();
			Label header = new Label();
			Panel body = new Panel();
			TaskLinkListBox links = new TaskLinkListBox();

			header.BackColor = Color.FromArgb(158, 148, 151);
			header.Dock = DockStyle.Top;
			header.Font = new Font("Arial", 9F, FontStyle.Bold);
			header.ForeColor = Color.White;
			header.Height = HEADER_HEIGHT;
			header.Text = title;
			header.TextAlign = ContentAlignment.MiddleLeft;
			links.AppShell = _appShell;
			links.Dock = DockStyle.Fill;
			links.XmlLinkFile = xmlLinkFile;
			body.Dock = DockStyle.Fill;
			body.Controls.Add(links);
			box.Location = new Point(x, y);
			box.Size = new Size(BOX_WIDTH, 100);
			box.Controls.Add(body);
			box.Controls.Add(header);
			// The lines follow the box when its links resize it.
			box.SizeChanged += new System.EventHandler(this.Box_SizeChanged);
			this.Controls.Add(box);
			return box;
		}

		/// <summary>
		/// Adds a point on a side of a box; a line runs from it to the next point.
		/// </summary>
		protected LinePoint AddLinePoint(Control box, LinePoint.AnchorSide side, LinePoint nextPoint, bool arrowCap, bool dashed)
		{
			LinePoint point = new LinePoint();
			point.ArrowCap = arrowCap;
			point.Dashed = dashed;
			point.NextPoint = nextPoint;
			point.AnchorControl = box;
			point.AnchorLocation = side;
			this.Controls.Add(point);
			return point;
		}

		/// <summary>
		/// A point only moves when AnchorLocation is set, so each one is set again.
		/// </summary>
		private void Box_SizeChanged(object sender, System.EventArgs e)
		{
			foreach (Control control in this.Controls)
			{
				LinePoint point = control as LinePoint;
				if (point != null && point.AnchorControl == sender)
				{
					point.AnchorLocation = point.AnchorLocation;
				}
			}
			this.Invalidate();
		}

		private void WorkflowPage_Paint(object sender, PaintEventArgs e)
		{
			foreach (Control control in this.Controls)
			{
				if (control is LinePoint)
				{
					((LinePoint)control).DrawLine(e.Graphics);
				}
			}
		}
	}
}
