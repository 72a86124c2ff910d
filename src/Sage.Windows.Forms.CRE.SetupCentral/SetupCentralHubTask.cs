/*
 * A WinForms user control that draws one row of a setup hub. The row holds a bold name link, a
 * description link, a completion tick or "Done?" link, a checklist button and a duration image,
 * with dashed vertical separators painted directly on the control. Each setter for task state,
 * ShowDone, HasChecklist, TimeCommitment and TaskStyle calls a helper that recomputes which child
 * controls are visible and which image they show. Clicking a link or the button raises one of
 * three events, and each event passes the row's TaskID wrapped in a
 * SetupCentralTaskClickedEventArgs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.CRE.SetupCentral;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Represents a single task on the hub
	/// </summary>
	public class SetupCentralHubTask : UserControl
	{
		/// <summary>
		/// Read only by UpdateChecklistButton, which still hides the button whenever the style is
		/// not Normal.
		/// </summary>
		private bool _bHasChecklist = false;
		/// <summary>
		/// NotBegun falls into the last branch of UpdateCompletionStatus, which hides both the tick
		/// and the Done link.
		/// </summary>
		private SetupTaskState _taskState = SetupTaskState.NotBegun;
		private bool _bShowDone = false;
		/// <summary>
		/// Stays null until the Formatter property first creates it on a TaskDescription set.
		/// </summary>
		private FormattingService _formatter;
		/// <summary>
		/// Events raised before TaskID is assigned carry this empty string.
		/// </summary>
		private string _taskID = "";
		private TaskStyle _taskStyle = TaskStyle.Normal;
		/// <summary>
		/// Extended matches the LargeCommitmentImage that the constructor assigns, so the default
		/// value and the default picture agree.
		/// </summary>
		private TaskTimeCommitment _timeCommitment = TaskTimeCommitment.Extended;
		/// <summary>
		/// Created and owned by this control and disposed in Dispose; it supplies the images and
		/// the dashed pen used in painting.
		/// </summary>
		private SetupCentralResources _resources = new SetupCentralResources();

		#region UI Controls

		// UI Controls
		private Panel _ContentPanel;
		private Panel _BottomBorderPanel;
		private LinkLabel _ApplicationLink;
		private LinkLabel _DescriptionLink;
		private PictureBox _CompletionStatusPictureBox;
		private PictureBox _DurationPictureBox;
		private Button _ChecklistButton;
		private LinkLabel _DoneLink;
		private System.ComponentModel.Container components = null;

		#endregion UI Controls

		/// <summary>
		/// Create a new task
		/// </summary>
		public SetupCentralHubTask()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The tick image is set once here; after this, UpdateCompletionStatus changes only its
			// visibility.
			_CompletionStatusPictureBox.Image = _resources.CompletetedTaskImage;
			_ChecklistButton.Image = _resources.ChecklistImage;
			_DurationPictureBox.Image = _resources.LargeCommitmentImage;
			_BottomBorderPanel.BackColor = SetupCentralResources.GridLineColor;
			// Must run after InitializeComponent because it walks _ContentPanel.Controls; it
			// replaces the designer's hard-coded link colours with the shared resource colours.
			UpdateLinkColors();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
				// Disposed here because this control created the resources instance itself.
				if (_resources != null) _resources.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// This function is required for Designer support - do not remove.
		/// </summary>
		#region Designer Code

		private void InitializeComponent()
		{
			this._ContentPanel = new System.Windows.Forms.Panel();
			this._DoneLink = new System.Windows.Forms.LinkLabel();
			this._ChecklistButton = new System.Windows.Forms.Button();
			this._DurationPictureBox = new System.Windows.Forms.PictureBox();
			this._CompletionStatusPictureBox = new System.Windows.Forms.PictureBox();
			this._DescriptionLink = new System.Windows.Forms.LinkLabel();
			this._ApplicationLink = new System.Windows.Forms.LinkLabel();
			this._BottomBorderPanel = new System.Windows.Forms.Panel();
			this._ContentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ContentPanel
			// 
			this._ContentPanel.BackColor = System.Drawing.Color.Transparent;
			this._ContentPanel.Controls.Add(this._DoneLink);
			this._ContentPanel.Controls.Add(this._ChecklistButton);
			this._ContentPanel.Controls.Add(this._DurationPictureBox);
			this._ContentPanel.Controls.Add(this._CompletionStatusPictureBox);
			this._ContentPanel.Controls.Add(this._DescriptionLink);
			this._ContentPanel.Controls.Add(this._ApplicationLink);
			this._ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._ContentPanel.Location = new System.Drawing.Point(0, 0);
			this._ContentPanel.Name = "_ContentPanel";
			this._ContentPanel.Size = new System.Drawing.Size(568, 29);
			this._ContentPanel.TabIndex = 0;
			// 
			// _DoneLink
			// 
			this._DoneLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(163)), ((System.Byte)(0)));
			this._DoneLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(205)), ((System.Byte)(197)));
			this._DoneLink.Font = new System.Drawing.Font("Arial", (float)(8.25), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._DoneLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._DoneLink.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._DoneLink.Location = new System.Drawing.Point(20, 8);
			this._DoneLink.Name = "_DoneLink";
			this._DoneLink.Size = new System.Drawing.Size(36, 21);
			this._DoneLink.TabIndex = 0;
			this._DoneLink.TabStop = true;
			this._DoneLink.Text = "Done?";
			this._DoneLink.Visible = false;
			this._DoneLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._DoneLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickDone);
			this._DoneLink.MouseEnter += new EventHandler(OnMouseOverDone);
			this._DoneLink.MouseLeave += new EventHandler(OnMouseOutDone);
			// 
			// _ChecklistButton
			// 
			this._ChecklistButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._ChecklistButton.BackColor = System.Drawing.Color.Transparent;
			this._ChecklistButton.Cursor = Cursors.Hand;
			this._ChecklistButton.FlatStyle = FlatStyle.Flat;
			this._ChecklistButton.ForeColor = Color.Transparent;
			this._ChecklistButton.Location = new System.Drawing.Point(456, 3);
			this._ChecklistButton.Name = "_ChecklistButton";
			this._ChecklistButton.Size = new System.Drawing.Size(21, 24);
			this._ChecklistButton.TabIndex = 3;
			this._ChecklistButton.Visible = false;
			this._ChecklistButton.Click += new System.EventHandler(this.OnClickChecklist);
			// 
			// _DurationPictureBox
			// 
			this._DurationPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._DurationPictureBox.Location = new System.Drawing.Point(527, 5);
			this._DurationPictureBox.Name = "_DurationPictureBox";
			this._DurationPictureBox.Size = new System.Drawing.Size(19, 19);
			this._DurationPictureBox.TabIndex = 4;
			this._DurationPictureBox.TabStop = false;
			// 
			// _CompletionStatusPictureBox
			// 
			this._CompletionStatusPictureBox.Location = new System.Drawing.Point(26, 6);
			this._CompletionStatusPictureBox.Name = "_CompletionStatusPictureBox";
			this._CompletionStatusPictureBox.Size = new System.Drawing.Size(19, 17);
			this._CompletionStatusPictureBox.TabIndex = 2;
			this._CompletionStatusPictureBox.TabStop = false;
			this._CompletionStatusPictureBox.Visible = false;
			// 
			// _DescriptionLink
			// 
			this._DescriptionLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(163)), ((System.Byte)(0)));
			this._DescriptionLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DescriptionLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(205)), ((System.Byte)(197)));
			this._DescriptionLink.Font = new System.Drawing.Font("Arial", (float)(8.25), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._DescriptionLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._DescriptionLink.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._DescriptionLink.Location = new System.Drawing.Point(216, 8);
			this._DescriptionLink.Name = "_DescriptionLink";
			this._DescriptionLink.Size = new System.Drawing.Size(208, 21);
			this._DescriptionLink.TabIndex = 2;
			this._DescriptionLink.TabStop = true;
			this._DescriptionLink.Text = "DescriptionLink";
			this._DescriptionLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._DescriptionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClick);
			this._DescriptionLink.MouseEnter += new EventHandler(OnMouseOverLink);
			this._DescriptionLink.MouseLeave += new EventHandler(OnMouseOutLink);
			// 
			// _ApplicationLink
			// 
			this._ApplicationLink.ActiveLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(163)), ((System.Byte)(0)));
			this._ApplicationLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(205)), ((System.Byte)(197)));
			this._ApplicationLink.Font = new System.Drawing.Font("Arial", (float)(8.25), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ApplicationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this._ApplicationLink.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._ApplicationLink.Location = new System.Drawing.Point(80, 8);
			this._ApplicationLink.Name = "_ApplicationLink";
			this._ApplicationLink.Size = new System.Drawing.Size(136, 21);
			this._ApplicationLink.TabIndex = 1;
			this._ApplicationLink.TabStop = true;
			this._ApplicationLink.Text = "ApplicationLink";
			this._ApplicationLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(115)), ((System.Byte)(100)));
			this._ApplicationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClick);
			this._ApplicationLink.MouseEnter += new EventHandler(OnMouseOverLink);
			this._ApplicationLink.MouseLeave += new EventHandler(OnMouseOutLink);
			// 
			// _BottomBorderPanel
			// 
			this._BottomBorderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(148)), ((System.Byte)(141)));
			this._BottomBorderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._BottomBorderPanel.Location = new System.Drawing.Point(0, 29);
			this._BottomBorderPanel.Name = "_BottomBorderPanel";
			this._BottomBorderPanel.Size = new System.Drawing.Size(568, 1);
			this._BottomBorderPanel.TabIndex = 1;
			// 
			// SetupCentralHubTask
			// 
			this.Controls.Add(this._BottomBorderPanel);
			this.Controls.Add(this._ContentPanel);
			this.Name = "SetupCentralHubTask";
			this.Size = new System.Drawing.Size(568, 30);
			this.Paint += new PaintEventHandler(this.Control_Paint);
			this._ContentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Both the name link and the description link are wired to this handler, so hovering over
		/// either one highlights both.
		/// </summary>
		private void OnMouseOverLink(object sender, EventArgs e)
		{
			_ApplicationLink.LinkColor = SetupCentralResources.LinkHoverColor;
			_DescriptionLink.LinkColor = SetupCentralResources.LinkHoverColor;
		}

		private void OnMouseOutLink(object sender, EventArgs e)
		{
			_ApplicationLink.LinkColor = SetupCentralResources.LinkDefaultColor;
			_DescriptionLink.LinkColor = SetupCentralResources.LinkDefaultColor;
		}

		/// <summary>
		/// Both links route here, so a click on either raises TaskClicked with the same ID; with no
		/// subscriber nothing happens.
		/// </summary>
		private void OnLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (TaskClicked != null)
				TaskClicked(this, new SetupCentralTaskClickedEventArgs(this._taskID));
		}

		private void OnMouseOverDone(object sender, EventArgs e)
		{
			_DoneLink.LinkColor = SetupCentralResources.LinkHoverColor;
		}

		private void OnMouseOutDone(object sender, EventArgs e)
		{
			_DoneLink.LinkColor = SetupCentralResources.LinkDefaultColor;
		}

		/// <summary>
		/// Reachable only while the Done link is visible, which UpdateCompletionStatus allows only
		/// for InProgress with ShowDone true.
		/// </summary>
		private void OnClickDone(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (DoneClicked != null)
				DoneClicked(this, new SetupCentralTaskClickedEventArgs(this._taskID));
		}

		private void OnClickChecklist(object sender, EventArgs e)
		{
			if (ChecklistClicked != null)
				ChecklistClicked(this, new SetupCentralTaskClickedEventArgs(this._taskID));
		}

		/// <summary>
		/// Positions come from child control coordinates, and the description link is anchored left
		/// and right, so the separators move when the row is resized.
		/// </summary>
		private void Control_Paint(object sender, PaintEventArgs e)
		{
			// Draw some vertical lines to separate each column.
			// Since the parent control is responsive we want all
			// of this control's vertical separator lines
			// to extend the height of the row.
			int offset = 7;
			int x;

			// Line at the left of the first column.
			x = _ApplicationLink.Location.X - offset;
			// With the default layout the name link sits at X=80, giving a line at 73.
			e.Graphics.DrawLine(_resources.DashedLinePen, x, 0, x, this.Height);

			if (this.TaskStyle == TaskStyle.Normal)
			{
				// Line at the left edge of the description column.
				x = _DescriptionLink.Location.X - offset;
				e.Graphics.DrawLine(_resources.DashedLinePen, x, 0, x, this.Height);

				// Line at the right edge of the description column.
				x = _DescriptionLink.Location.X + _DescriptionLink.Width + offset;
				e.Graphics.DrawLine(_resources.DashedLinePen, x, 0, x, this.Height);

				// Line at the middle of the empty column on the right hand side.
				x = x + ((this.Width - x) / 2);
				e.Graphics.DrawLine(_resources.DashedLinePen, x, 0, x, this.Height);
			}
		}

		#endregion Event Handlers

		#region Properties

		/// <summary>
		/// Gets or sets ID of task.
		/// </summary>
		public string TaskID
		{
			get { return _taskID; }
			set { _taskID = value; }
		}

		/// <summary>
		/// Get and set current state of the task.
		/// </summary>
		public SetupTaskState TaskState
		{
			get { return _taskState; }
			set
			{
				_taskState = value;
				UpdateCompletionStatus();
			}
		}

		/// <summary>
		/// Get and set whether to show the Done? option or not.
		/// </summary>
		public bool ShowDone
		{
			get { return _bShowDone; }
			set
			{
				_bShowDone = value;
				UpdateCompletionStatus();
			}
		}

		/// <summary>
		/// Gets and sets if this task has a checklist or not.
		/// </summary>
		public bool HasChecklist
		{
			get { return _bHasChecklist; }
			set
			{
				_bHasChecklist = value;
				UpdateChecklistButton();
			}
		}

		/// <summary>
		/// Sets/retrieves the name of the task.
		/// </summary>
		public string TaskName
		{
			// The name is kept only in the link's text; a null link reads as an empty string and
			// ignores sets.
			get
			{
				if (_ApplicationLink != null)
					return _ApplicationLink.Text;
				else
					return "";
			}
			set
			{
				if (_ApplicationLink != null)
					_ApplicationLink.Text = value;
			}
		}
		
		/// <summary>
		/// Sets/retrieves the description of the task.
		/// </summary>
		public string TaskDescription
		{
			get
			{
				if (_DescriptionLink != null)
					return _DescriptionLink.Text;
				else
					return "";
			}
			set
			{
				// The setter stores the output of ReplaceDescriptions, so the getter returns the
				// formatted text rather than the value that was set.
				if (_DescriptionLink != null)
					_DescriptionLink.Text = Formatter.ReplaceDescriptions(value);
			}
		}

		/// <summary>
		/// Get and set the length of time required to complete this task
		/// </summary>
		public TaskTimeCommitment TimeCommitment
		{
			get { return _timeCommitment; }
			set
			{
				_timeCommitment = value;
				UpdateTimeCommitmentImage();
			}
		}

		/// <summary>
		/// Get and set the style to draw this task. This MUST be set before any
		/// other parameters that might affect rendering, or else the control
		/// won't be rendered accurately
		/// </summary>
		public TaskStyle TaskStyle
		{
			get { return this._taskStyle; }
			set
			{
				this._taskStyle = value;
				UpdateTimeCommitmentImage();
				// UpdateChecklistButton is not called here, so the checklist button keeps the
				// visibility it had when HasChecklist was last set; setting the style first avoids
				// this.
				if (this._taskStyle == TaskStyle.Normal)
					this._DescriptionLink.Visible = true;
				else
					this._DescriptionLink.Visible = false;				
			}
		}

		/// <summary>
		/// Creates the formatter lazily on first access and reuses it afterwards.
		/// </summary>
		private FormattingService Formatter
		{
			get
			{
				if (_formatter == null)
				{
					this._formatter = new FormattingService();
				}

				return _formatter;
			}	
		}

		#endregion Properties

		#region Events

		/// <summary>
		/// Raised when the user wants to open a particular task
		/// </summary>
		public event TaskClickedEvent TaskClicked;
		
		/// <summary>
		/// Raised when the user wants to view a list of inter-related tasks
		/// </summary>
		public event TaskClickedEvent ChecklistClicked;

		/// <summary>
		/// Raised when the user indicates that they have completed the checklist
		/// </summary>
		public event TaskClickedEvent DoneClicked;

		#endregion Events

		#region Helpers

		/// <summary>
		/// Only Moderate selects the moderate image; every other commitment shows the large image.
		/// For any style other than Normal the picture is hidden entirely.
		/// </summary>
		private void UpdateTimeCommitmentImage()
		{
			if (this._DurationPictureBox != null)
			{
				if (TaskStyle == TaskStyle.Normal)
				{
					if (TimeCommitment == TaskTimeCommitment.Moderate)
						this._DurationPictureBox.Image = _resources.ModerateCommitmentImage;
					else
						this._DurationPictureBox.Image = _resources.LargeCommitmentImage;

					_DurationPictureBox.Visible = true;
				}
				else
				{
					_DurationPictureBox.Visible = false;
				}
			}
		}

		private void UpdateChecklistButton()
		{
			if (this._ChecklistButton != null)
			{
				if (TaskStyle == TaskStyle.Normal)
					this._ChecklistButton.Visible = this.HasChecklist;
				else
					this._ChecklistButton.Visible = false;
			}
		}

		/// <summary>
		/// Complete shows the tick and hides Done; InProgress shows Done only when ShowDone is
		/// true; any other state hides both. TaskStyle is not consulted.
		/// </summary>
		private void UpdateCompletionStatus()
		{
			if (_taskState == SetupTaskState.Complete)
			{
				_CompletionStatusPictureBox.Visible = true;
				_DoneLink.Visible = false;
			}
			else if (_taskState == SetupTaskState.InProgress)
			{
				_CompletionStatusPictureBox.Visible = false;
				_DoneLink.Visible = ShowDone;
			}
			else
			{
				_CompletionStatusPictureBox.Visible = false;
				_DoneLink.Visible = false;
			}
		}

		/// <summary>
		/// Visited colour is set equal to the default colour, so a link that has been clicked looks
		/// the same as before; only LinkLabels placed directly in _ContentPanel are changed.
		/// </summary>
		private void UpdateLinkColors()
		{
			foreach (Control control in _ContentPanel.Controls)
			{
				if (control is LinkLabel)
				{
					LinkLabel link = (LinkLabel)control;
					link.ActiveLinkColor = SetupCentralResources.LinkHoverColor;
					link.DisabledLinkColor = SetupCentralResources.LinkDisabledColor;
					link.VisitedLinkColor = SetupCentralResources.LinkDefaultColor;
					link.LinkColor = SetupCentralResources.LinkDefaultColor;
				}
			}
		}

		#endregion Helpers
	}

	/// <summary>
	/// This is a small container that's useful for event handlers that need to
	/// know the task ID of the object that generated the event.
	/// </summary>
	public sealed class SetupCentralTaskClickedEventArgs
	{
		/// <summary>
		/// Holds the ID the control had when it raised the event; changing the control's TaskID
		/// later does not alter this value.
		/// </summary>
		private string _taskID;

		/// <summary>
		/// Create a new SetupCentralTaskClicked
		/// </summary>
		/// <param name="strTaskID"></param>
		public SetupCentralTaskClickedEventArgs(string strTaskID)
		{
			_taskID = strTaskID;
		}

		/// <summary>
		/// Get the ID of the object that generated the event
		/// </summary>
		public string TaskID
		{
			get
			{
				return _taskID;
			}
		}
	}
}
