/*
 * Builds a Setup Central task list as a user control: a fixed header with column labels above a
 * panel holding one SetupCentralHubTask row for each configured setup task. The constructor reads
 * the task list and each task's XML configuration from a ConfigurationService, creates the rows,
 * and sizes the control to fit them. Row clicks are forwarded as TaskClicked. Checklist clicks go
 * to a launcher found in the WorkingSet. Done clicks ask for confirmation, record the task as
 * complete in the same configuration service, refresh that row, and raise DoneClicked.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Sage.AOF;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    using System.Xml.XPath;

    public class SetupCentralHubTaskList : UserControl
    {
        #region Fields

        /// <summary>
        /// Set from outside through the WorkingSet property; only Checklist_Clicked reads it, so
        /// checklist launching does nothing until it is assigned.
        /// </summary>
        private WorkingSet _workingSet;
        private System.Windows.Forms.Panel _HeaderTopBorder;
        private System.Windows.Forms.Label _StatusColumnLabel;
        private System.Windows.Forms.Label _ApplicationColumnLabel;
        private System.Windows.Forms.Label _DescriptionColumnLabel;
        private System.Windows.Forms.Label _ChecklistColumnLabel;
        private System.Windows.Forms.Panel _HeaderPanel;
        private System.Windows.Forms.Panel _TaskListPanel;
        private System.Windows.Forms.Label _DurationLabel;
        private System.Windows.Forms.Panel _HeaderBottomBorder;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// One configuration service serves every row; task state is written and read back through
        /// it, so RefreshTask sees what Done_Clicked stored.
        /// </summary>
        private Sage.Business.CRE.SetupCentral.ConfigurationService _config = new Sage.Business.CRE.SetupCentral.ConfigurationService();
        /// <summary>
        /// Supplies the confirmation text and caption for Done_Clicked and is disposed with the
        /// control.
        /// </summary>
        private SetupCentralResources _resources = new SetupCentralResources();

        #endregion

        #region Constructor

        public SetupCentralHubTaskList()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Customize specific items
            this._HeaderTopBorder.BackColor = SetupCentralResources.GridLineColor;
            // Replaces the designer's fixed border colour with the shared grid line colour so the
            // header borders match the rest of Setup Central.
            this._HeaderBottomBorder.BackColor = SetupCentralResources.GridLineColor;

            StringCollection setupTasks = this._config.SetupTasks;

            // Layout is suspended while rows are added so the docking pass runs once at
            // ResumeLayout instead of once per row.
            this.SuspendLayout();

            // Loop over all the configured setup tasks and add them dynamically
            for (int index = (setupTasks.Count - 1); index >= 0; index--)
            {
                // The loop runs from the last task to the first. With every row docked to the top,
                // the row added last is placed outermost, so the first configured task appears at
                // the top. Each row's tab index is its configured position, so tabbing still
                // follows the configured order.
                string taskName = setupTasks[index];

                XmlNode taskConfigNode = this._config.GetTaskConfiguration(taskName);
                // A task name with no configuration node is skipped, leaving no row and no gap.
                if (taskConfigNode != null)
                {
                    XmlNodeReader taskReader = new XmlNodeReader(taskConfigNode);
                    // Moves the reader onto the task element so the attribute lookups in AddTask
                    // read that element's attributes.
                    taskReader.MoveToContent();

                    // Add the task
                    this.AddTask(taskReader, index);
                }
            }

            // Adjust the height of the user control to suit the tasks contained within it
            this.AdjustHeightForContent();

            this.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Dispose resource reader
                if (this._resources != null)
                {
                    _resources.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._HeaderTopBorder = new System.Windows.Forms.Panel();
            this._HeaderPanel = new System.Windows.Forms.Panel();
            this._DurationLabel = new System.Windows.Forms.Label();
            this._ChecklistColumnLabel = new System.Windows.Forms.Label();
            this._DescriptionColumnLabel = new System.Windows.Forms.Label();
            this._ApplicationColumnLabel = new System.Windows.Forms.Label();
            this._StatusColumnLabel = new System.Windows.Forms.Label();
            this._HeaderBottomBorder = new System.Windows.Forms.Panel();
            this._TaskListPanel = new System.Windows.Forms.Panel();
            this._HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // _HeaderTopBorder
            //
            this._HeaderTopBorder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(148)), ((System.Byte)(141)));
            this._HeaderTopBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this._HeaderTopBorder.Location = new System.Drawing.Point(0, 0);
            this._HeaderTopBorder.Name = "_HeaderTopBorder";
            this._HeaderTopBorder.Size = new System.Drawing.Size(568, 1);
            this._HeaderTopBorder.TabIndex = 0;
            //
            // _HeaderPanel
            //
            this._HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(144)), ((System.Byte)(55)));
            this._HeaderPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this._DurationLabel,
                                                                                        this._ChecklistColumnLabel,
                                                                                        this._DescriptionColumnLabel,
                                                                                        this._ApplicationColumnLabel,
                                                                                        this._StatusColumnLabel});
            this._HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._HeaderPanel.Location = new System.Drawing.Point(0, 1);
            this._HeaderPanel.Name = "_HeaderPanel";
            this._HeaderPanel.Size = new System.Drawing.Size(568, 38);
            this._HeaderPanel.TabIndex = 1;
            //
            // _DurationLabel
            //
            this._DurationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this._DurationLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._DurationLabel.ForeColor = System.Drawing.Color.White;
            this._DurationLabel.Location = new System.Drawing.Point(504, 0);
            this._DurationLabel.Name = "_DurationLabel";
            this._DurationLabel.Size = new System.Drawing.Size(64, 38);
            this._DurationLabel.TabIndex = 4;
            this._DurationLabel.Text = "Duration";
            this._DurationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // _ChecklistColumnLabel
            //
            this._ChecklistColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this._ChecklistColumnLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ChecklistColumnLabel.ForeColor = System.Drawing.Color.White;
            this._ChecklistColumnLabel.Location = new System.Drawing.Point(424, 0);
            this._ChecklistColumnLabel.Name = "_ChecklistColumnLabel";
            this._ChecklistColumnLabel.Size = new System.Drawing.Size(80, 38);
            this._ChecklistColumnLabel.TabIndex = 3;
            this._ChecklistColumnLabel.Text = "Required Information";
            this._ChecklistColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // _DescriptionColumnLabel
            //
            this._DescriptionColumnLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._DescriptionColumnLabel.ForeColor = System.Drawing.Color.White;
            this._DescriptionColumnLabel.Location = new System.Drawing.Point(216, 0);
            this._DescriptionColumnLabel.Name = "_DescriptionColumnLabel";
            this._DescriptionColumnLabel.Size = new System.Drawing.Size(100, 38);
            this._DescriptionColumnLabel.TabIndex = 2;
            this._DescriptionColumnLabel.Text = "Setup of...";
            this._DescriptionColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _ApplicationColumnLabel
            //
            this._ApplicationColumnLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ApplicationColumnLabel.ForeColor = System.Drawing.Color.White;
            this._ApplicationColumnLabel.Location = new System.Drawing.Point(80, 0);
            this._ApplicationColumnLabel.Name = "_ApplicationColumnLabel";
            this._ApplicationColumnLabel.Size = new System.Drawing.Size(104, 38);
            this._ApplicationColumnLabel.TabIndex = 1;
            this._ApplicationColumnLabel.Text = "Application";
            this._ApplicationColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _StatusColumnLabel
            //
            this._StatusColumnLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._StatusColumnLabel.ForeColor = System.Drawing.Color.White;
            this._StatusColumnLabel.Location = new System.Drawing.Point(3, 0);
            this._StatusColumnLabel.Name = "_StatusColumnLabel";
            this._StatusColumnLabel.Size = new System.Drawing.Size(69, 38);
            this._StatusColumnLabel.TabIndex = 0;
            this._StatusColumnLabel.Text = "Completed";
            this._StatusColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // _HeaderBottomBorder
            //
            this._HeaderBottomBorder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(148)), ((System.Byte)(141)));
            this._HeaderBottomBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this._HeaderBottomBorder.Location = new System.Drawing.Point(0, 39);
            this._HeaderBottomBorder.Name = "_HeaderBottomBorder";
            this._HeaderBottomBorder.Size = new System.Drawing.Size(568, 1);
            this._HeaderBottomBorder.TabIndex = 2;
            //
            // _TaskListPanel
            //
            this._TaskListPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(246)), ((System.Byte)(245)), ((System.Byte)(244)));
            this._TaskListPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._TaskListPanel.Location = new System.Drawing.Point(0, 40);
            this._TaskListPanel.Name = "_TaskListPanel";
            this._TaskListPanel.Size = new System.Drawing.Size(568, 30);
            this._TaskListPanel.TabIndex = 3;
            //
            // SetupCentralHubTaskList
            //
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this._TaskListPanel,
                                                                          this._HeaderBottomBorder,
                                                                          this._HeaderPanel,
                                                                          this._HeaderTopBorder});
            this.Name = "SetupCentralHubTaskList";
            this.Size = new System.Drawing.Size(568, 80);
            this._HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Add an instance of SetupCentralHubTask to the task list panel
        /// </summary>
        /// <param name="taskReader">Reader positioned on the configuration for the task</param>
        /// <param name="tabIndex">Tab index of the task</param>
        private void AddTask(XmlNodeReader taskReader, int tabIndex)
        {
            // A task whose ID attribute is empty gets no row.
            if (taskReader["ID"].Length > 0)
            {
                SetupCentralHubTask hubTask = new SetupCentralHubTask();

                hubTask.TaskID = taskReader["ID"];
                hubTask.TaskName = taskReader["Title"];
                hubTask.TaskDescription = taskReader["Description"];
                // Only the presence of checklist text is kept; the checklist itself is launched
                // later by task ID through the WorkingSet.
                hubTask.HasChecklist = taskReader["Checklist"].Length > 0;

                // Look-up the task state from the config service
                hubTask.TaskState = this._config.GetSetupTaskState(hubTask.TaskID);

                // The match ignores case, so "moderate" also counts. Any other value, or a missing
                // attribute, falls back to Extended.
                if (taskReader["Commitment"] != null && taskReader["Commitment"].ToUpper().Equals("MODERATE"))
                {
                    hubTask.TimeCommitment = TaskTimeCommitment.Moderate;
                }
                else
                {
                    hubTask.TimeCommitment = TaskTimeCommitment.Extended;
                }

                // Same rule as Commitment: only "SIMPLE", ignoring case, gives Simple; anything
                // else gives Normal.
                if (taskReader["Style"] != null && taskReader["Style"].ToUpper().Equals("SIMPLE"))
                {
                    hubTask.TaskStyle = TaskStyle.Simple;
                }
                else
                {
                    hubTask.TaskStyle = TaskStyle.Normal;
                }

                // ShowDone is set only when the attribute is "TRUE", ignoring case; otherwise the
                // row keeps its own default.
                if (taskReader["ManualFinish"] != null && taskReader["ManualFinish"].ToUpper().Equals("TRUE"))
                {
                    hubTask.ShowDone = true;
                }

                hubTask.TaskClicked += new TaskClickedEvent(Task_Clicked);
                hubTask.ChecklistClicked += new TaskClickedEvent(Checklist_Clicked);
                hubTask.DoneClicked += new TaskClickedEvent(Done_Clicked);

                _TaskListPanel.Controls.Add(hubTask);
                hubTask.Dock = DockStyle.Top;
                hubTask.TabIndex = tabIndex;
                // A row that changes height makes the whole control resize to fit its rows.
                hubTask.SizeChanged += new EventHandler(task_SizeChanged);

            }
        }

        /// <summary>
        /// Calculate the height of the task list from the tasks it contains
        /// </summary>
        private void AdjustHeightForContent()
        {
            // Adds up the heights of all rows. For example, three rows of 30 pixels give a panel
            // height of 90. The panel sits at Y = 40 (a 1-pixel border, the 38-pixel header, and
            // another 1-pixel border), so the control becomes 40 + 90 = 130 pixels high.
            int lenContent = 0;
            foreach (Control ctl in _TaskListPanel.Controls)
            {
                lenContent = lenContent + ctl.Height;
            }

            this._TaskListPanel.Height = lenContent;

            // Depends on the panel's docked position already being set, which is why callers run
            // this after rows are added or resized.
            this.Height = this._TaskListPanel.Location.Y + this._TaskListPanel.Height;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised when a task is clicked
        /// </summary>
        public event TaskClickedEvent TaskClicked;

        /// <summary>
        /// Raised when a task's "Done" button is clicked
        /// </summary>
        public event TaskClickedEvent DoneClicked;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for clicking an instance of SetupCentralHubTask in the task list
        /// </summary>
        /// <param name="sender">The sender of the original event</param>
        /// <param name="args">The data passed with the original event</param>
        private void Task_Clicked(object sender, SetupCentralTaskClickedEventArgs args)
        {
            if (TaskClicked != null)
            {
                TaskClicked(sender, args);
            }
        }

        private void Checklist_Clicked(object sender, SetupCentralTaskClickedEventArgs args)
        {
            // Without a WorkingSet, or without a "ChecklistTaskLauncher" entry in it, the click is
            // ignored.
            if ((WorkingSet != null) && (WorkingSet.Contains("ChecklistTaskLauncher")))
            {
                ChecklistTaskLauncher launcher = (ChecklistTaskLauncher)WorkingSet.GetValue("ChecklistTaskLauncher");
                if (launcher != null)
                {
                    launcher.LaunchChecklist(args.TaskID);
                }
            }
        }

        private void Done_Clicked(object sender, SetupCentralTaskClickedEventArgs args)
        {
            // The task title is read again from configuration so the confirmation message can name
            // the task.
            XmlNode taskNode = this._config.GetTaskConfiguration(args.TaskID);
            XmlNodeReader taskReader = new XmlNodeReader(taskNode);
            taskReader.MoveToContent();

            // The default button is No, so pressing Enter does not mark the task as done.
            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show(String.Format(this._resources.GetString("AreYouSureYouAreDone"), taskReader["Title"]), this._resources.GetString("SetupCentralCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // The new state is stored before RefreshTask runs, because RefreshTask reads the
                // state back from the configuration service.
                this._config.SetSetupTaskState(args.TaskID, SetupTaskState.Complete);

                this.RefreshTask(args.TaskID);

                // Listeners are notified only after the state has been saved and the row
                // refreshed.
                if (DoneClicked != null)
                {
                    DoneClicked(sender, args);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Setting Height here raises SizeChanged again only when the value changes. The second
            // pass computes the same height, so the resizing stops.
            this.AdjustHeightForContent();
        }

        /// <summary>
        /// Refresh the specified task
        /// </summary>
        /// <param name="taskID">ID of the task to refresh</param>
        public void RefreshTask(string taskID)
        {
            foreach (Control ctl in this._TaskListPanel.Controls)
            {
                if (ctl is SetupCentralHubTask)
                {
                    SetupCentralHubTask setupCentralHubTask = (SetupCentralHubTask)ctl;
                    // Every row with a matching ID is updated. An ID with no matching row changes
                    // nothing.
                    if (setupCentralHubTask.TaskID == taskID)
                    {
                        setupCentralHubTask.TaskState = this._config.GetSetupTaskState(taskID);
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be assigned by the host before checklist clicks can launch anything.
        /// </summary>
        public WorkingSet WorkingSet 
	    { 
		    get { return _workingSet;}
		    set { _workingSet = value;}
	    }
		
        #endregion

        private void task_SizeChanged(object sender, EventArgs e)
        {
            // Called for each row's SizeChanged so the panel and the control always match the
            // total height of the rows.
            this.AdjustHeightForContent();
        }
    }
}
