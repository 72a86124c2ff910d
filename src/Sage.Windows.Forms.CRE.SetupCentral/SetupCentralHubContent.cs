/*
 * Lays out an instructions header, a spacer and a panel holding a legend and the task list in one
 * scrollable control. Task-list clicks are re-raised through this control's TaskClicked and
 * DoneClicked events with the original sender, and task-list resizes grow the surrounding panels
 * and scroll area. UpdateInstructions picks an instruction-text key from ConfigurationService
 * state and loads the matching text from SetupCentralResources. The WorkingSet property is passed
 * on to the task list, and painting draws a dashed vertical line at the right of the content area.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
    using Sage.AOF;
    using Sage.Business.CRE;
    using Sage.Business.CRE.SetupCentral;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    public class SetupCentralHubContent : UserControl
    {
        /// <summary>
        /// Gap added to the right spacer panel's X for both the painted line and the scroll width;
        /// with the spacer at X 620 both use 623.
        /// </summary>
        private const int _rightSideBuffer = 3;
        private WorkingSet _workingSet;
        private Label _LegendLabel;
        private PictureBox _ModeratePictureBox;
        private PictureBox _ExtendedPictureBox;
        private Label _ModerateLabel;
        private Panel _LegendPanel;
        private SetupCentralHubTaskList _TaskList;
        private Label _ExtendedLabel;
        private Panel _ContentAreaPanel;
        private Panel _RightSpacerPanel;
        private Panel _TaskListPanel;
        private SetupCentralHubInstructions _Instructions;
        private Panel _InstructionAreaSpacer;
        private Container components = null;
        /// <summary>
        /// Created and disposed by this control; supplies the legend images, the dashed pen and the
        /// instruction text.
        /// </summary>
        private SetupCentralResources _resources = new SetupCentralResources();
        private ConfigurationService _config = new ConfigurationService();

        public event TaskClickedEvent TaskClicked;

        public event TaskClickedEvent DoneClicked;

        public SetupCentralHubContent()
        {
            this.InitializeComponent();
            this._ModeratePictureBox.Image = this._resources.ModerateCommitmentImage;
            this._ExtendedPictureBox.Image = this._resources.LargeCommitmentImage;
            // Wired after InitializeComponent so the task list exists; SizeToTaskList then runs
            // once so the panels fit the task list's initial height.
            this._TaskList.TaskClicked += new TaskClickedEvent(this.TaskList_TaskClicked);
            this._TaskList.DoneClicked += new TaskClickedEvent(this.TaskList_DoneClicked);
            this._TaskList.SizeChanged += new EventHandler(this.TaskList_SizeChanged);
            this.SizeToTaskList();
            this._ContentAreaPanel.ForeColor = SetupCentralResources.ForeColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (this._resources != null)
                {
                    this._resources.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._LegendLabel = new Label();
            this._LegendPanel = new Panel();
            this._ExtendedLabel = new Label();
            this._ModerateLabel = new Label();
            this._ExtendedPictureBox = new PictureBox();
            this._ModeratePictureBox = new PictureBox();
            this._ContentAreaPanel = new Panel();
            this._TaskList = new SetupCentralHubTaskList();
            this._Instructions = new SetupCentralHubInstructions();
            this._TaskListPanel = new Panel();
            this._RightSpacerPanel = new Panel();
            this._InstructionAreaSpacer = new Panel();
            this._LegendPanel.SuspendLayout();
            this._ContentAreaPanel.SuspendLayout();
            this._TaskListPanel.SuspendLayout();
            base.SuspendLayout();
            this._LegendLabel.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._LegendLabel.Location = new Point(8, 2);
            this._LegendLabel.Name = "_LegendLabel";
            this._LegendLabel.Size = new Size(0x48, 20);
            this._LegendLabel.TabIndex = 0;
            this._LegendLabel.Text = "Legend";
            this._LegendPanel.BackColor = Color.Transparent;
            this._LegendPanel.Controls.Add(this._ExtendedLabel);
            this._LegendPanel.Controls.Add(this._ModerateLabel);
            this._LegendPanel.Controls.Add(this._ExtendedPictureBox);
            this._LegendPanel.Controls.Add(this._ModeratePictureBox);
            this._LegendPanel.Controls.Add(this._LegendLabel);
            this._LegendPanel.Dock = DockStyle.Top;
            this._LegendPanel.Location = new Point(0, 0);
            this._LegendPanel.Name = "_LegendPanel";
            this._LegendPanel.Size = new Size(0x26c, 0x18);
            this._LegendPanel.TabIndex = 1;
            this._ExtendedLabel.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._ExtendedLabel.Location = new Point(0x130, 2);
            this._ExtendedLabel.Name = "_ExtendedLabel";
            this._ExtendedLabel.Size = new Size(0xa8, 20);
            this._ExtendedLabel.TabIndex = 8;
            this._ExtendedLabel.Text = "Extended Time Commitment";
            this._ModerateLabel.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._ModerateLabel.Location = new Point(0x70, 2);
            this._ModerateLabel.Name = "_ModerateLabel";
            this._ModerateLabel.Size = new Size(160, 20);
            this._ModerateLabel.TabIndex = 7;
            this._ModerateLabel.Text = "Moderate Time Commitment";
            this._ExtendedPictureBox.Location = new Point(280, 0);
            this._ExtendedPictureBox.Name = "_ExtendedPictureBox";
            this._ExtendedPictureBox.Size = new Size(0x13, 0x13);
            this._ExtendedPictureBox.TabIndex = 5;
            this._ExtendedPictureBox.TabStop = false;
            this._ModeratePictureBox.Location = new Point(0x58, 0);
            this._ModeratePictureBox.Name = "_ModeratePictureBox";
            this._ModeratePictureBox.Size = new Size(0x13, 0x13);
            this._ModeratePictureBox.TabIndex = 4;
            this._ModeratePictureBox.TabStop = false;
            this._ContentAreaPanel.Controls.Add(this._TaskList);
            this._ContentAreaPanel.Controls.Add(this._LegendPanel);
            this._ContentAreaPanel.ForeColor = Color.FromArgb(0x82, 0x73, 100);
            this._ContentAreaPanel.Location = new Point(0, 0);
            this._ContentAreaPanel.Name = "_ContentAreaPanel";
            this._ContentAreaPanel.Size = new Size(0x26c, 208);
            this._ContentAreaPanel.TabIndex = 3;
            this._TaskList.Dock = DockStyle.Top;
            this._TaskList.Location = new Point(0, 0x18);
            this._TaskList.Name = "_TaskList";
            this._TaskList.Size = new Size(0x26c, 340);
            this._TaskList.TabIndex = 2;
            this._Instructions.BackColor = SystemColors.Window;
            this._Instructions.ContentDescription = "";
            this._Instructions.Dock = DockStyle.Top;
            this._Instructions.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._Instructions.Location = new Point(0, 0);
            this._Instructions.Name = "_Instructions";
            this._Instructions.Size = new Size(0x288, 0x2b);
            this._Instructions.TabIndex = 5;
            this._TaskListPanel.BackColor = Color.Transparent;
            this._TaskListPanel.Controls.Add(this._RightSpacerPanel);
            this._TaskListPanel.Controls.Add(this._ContentAreaPanel);
            this._TaskListPanel.Dock = DockStyle.Top;
            this._TaskListPanel.Location = new Point(0, 0x33);
            this._TaskListPanel.Name = "_TaskListPanel";
            this._TaskListPanel.Size = new Size(0x288, 0xd5);
            this._TaskListPanel.TabIndex = 6;
            this._RightSpacerPanel.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom);
            this._RightSpacerPanel.BackColor = Color.Transparent;
            this._RightSpacerPanel.Location = new Point(0x26c, 0);
            this._RightSpacerPanel.Name = "_RightSpacerPanel";
            this._RightSpacerPanel.Size = new Size(8, 0xd8);
            this._RightSpacerPanel.TabIndex = 4;
            this._InstructionAreaSpacer.Dock = DockStyle.Top;
            this._InstructionAreaSpacer.Location = new Point(0, 0x2b);
            this._InstructionAreaSpacer.Name = "_InstructionAreaSpacer";
            this._InstructionAreaSpacer.Size = new Size(0x288, 8);
            this._InstructionAreaSpacer.TabIndex = 7;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new Size(0x274, 400);
            base.Controls.Add(this._TaskListPanel);
            base.Controls.Add(this._InstructionAreaSpacer);
            base.Controls.Add(this._Instructions);
            base.Name = "SetupCentralHubContent";
            base.Size = new Size(0x288, 400);
            base.Paint += new PaintEventHandler(this.Control_Paint);
            this._LegendPanel.ResumeLayout(false);
            this._ContentAreaPanel.ResumeLayout(false);
            this._TaskListPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void TaskList_TaskClicked(object sender, SetupCentralTaskClickedEventArgs args)
        {
            if (this.TaskClicked != null)
            {
                this.TaskClicked(sender, args);
            }
        }

        private void TaskList_DoneClicked(object sender, SetupCentralTaskClickedEventArgs args)
        {
            if (this.DoneClicked != null)
            {
                this.DoneClicked(sender, args);
            }
        }

        private void TaskList_SizeChanged(object sender, EventArgs e)
        {
            this.SizeToTaskList();
        }

        private void Control_Paint(object sender, PaintEventArgs e)
        {
            // Same X as the minimum scroll width set in SizeToTaskList; the line stops 5 pixels
            // short of the bottom.
            int desiredXOffset = this._RightSpacerPanel.Location.X + _rightSideBuffer;
            e.Graphics.DrawLine(this._resources.DashedLinePen, desiredXOffset, 0, desiredXOffset, this.Height - 5);
        }

        private void SizeToTaskList()
        {
            Point taskListLocation = this._TaskList.Location;
            int taskListBottom = taskListLocation.Y + this._TaskList.Height;
            // Panels only ever grow here, never shrink. With the designer sizes the task list at Y
            // 24 with height 340 ends at 364, above the content panel's 208, so the content panel
            // becomes 364 and the outer panel 369.
            if (this._ContentAreaPanel.Height < taskListBottom)
            {
                this._ContentAreaPanel.Height = taskListBottom;
                this._TaskListPanel.Height = taskListBottom + 5;
            }
            // Width is 620 + 3 = 623; height stacks the three top-docked blocks, e.g. 369 + 43 + 8
            // = 420.
            this.AutoScrollMinSize = new Size(this._RightSpacerPanel.Location.X + _rightSideBuffer, this._TaskListPanel.Height + this._Instructions.Height + this._InstructionAreaSpacer.Height);
        }

        public void RefreshTask(string taskID)
        {
            this._TaskList.RefreshTask(taskID);
        }

        public void UpdateInstructions()
        {
            // Checked in priority order: a complete setup wins over a finished task, and
            // InitialVisit remains only when neither applies. The chosen name becomes the last
            // step of the XPath into the resource text.
            string nodeToLookUp = "InitialVisit";
            if (this.SetupCompleted())
            {
                nodeToLookUp = "Completed";
            }
            else if (this._config.AnyTaskHasFinished)
            {
                nodeToLookUp = this.TextNodeCustomizedForNextTask();
            }
            this._Instructions.ContentDescription = this._resources.GetText(string.Format("//MainSetupHub/OnScreenInstructions/{0}", nodeToLookUp));
        }

        public WorkingSet WorkingSet
        {
            get
            {
                return this._workingSet;
            }
            set
            {
                this._workingSet = value;
                if (this._TaskList != null)
                {
                    this._TaskList.WorkingSet = this._workingSet;
                }
            }
        }

        private bool SetupCompleted()
        {
            return (this._config.SetupCentralState == SetupState.Complete);
        }

        private string TextNodeCustomizedForNextTask()
        {
            string nodeToReturn = "AnyTaskHasFinished";
            string nextTaskID = this._config.NextTask;
            // Falls back to AnyTaskHasFinished unless a next task is named,
            // AllPriorTasksAreComplete returns true for it and its configuration node is found.
            if ((nextTaskID != string.Empty) && this._config.AllPriorTasksAreComplete(nextTaskID))
            {
                XmlNode nextTaskInfo = this._config.GetTaskConfiguration(nextTaskID);
                if (nextTaskInfo != null)
                {
                    XmlNodeReader nodeReader = new XmlNodeReader(nextTaskInfo);
                    nodeReader.MoveToContent();
                    // The indexer reads attributes of the task's element after MoveToContent; a
                    // missing or empty CustomInstructions keeps the fallback.
                    if ((nodeReader["CustomInstructions"] != null) && (nodeReader["CustomInstructions"] != string.Empty))
                    {
                        nodeToReturn = nodeReader["CustomInstructions"];
                        // The in-progress text replaces the custom text only when that attribute
                        // is non-empty and the task's state is InProgress.
                        if (((nodeReader["CustomInProgressInstructions"] != null) && (nodeReader["CustomInProgressInstructions"] != string.Empty)) && (this._config.GetSetupTaskState(nextTaskID) == SetupTaskState.InProgress))
                        {
                            nodeToReturn = nodeReader["CustomInProgressInstructions"];
                        }
                    }
                }
            }
            return nodeToReturn;
        }
    }
}
