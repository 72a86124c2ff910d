using System;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.Windows.Forms.CRE.SetupCentral; // For SetupCentralHubContent
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// This user control class combines the Setup Central content area, task buttons,
	/// and optional command bar to form the display that is shown when no wizards or
	/// tasks are currently running.
	/// </summary>
	public class SetupCentralHub : UserControl
	{
		/// <summary>
		/// A <see cref="SetupCentralHubContent"/> control that contains all of the task buttons in the <see cref="SetupCentralHub"/>.
		/// </summary>
		private SetupCentralHubContent _ContentArea;

		/// <summary>
		/// <see cref="Sage.Windows.Forms.CRE.SetupCentral.SetupCentralHubButtonBar"/>
		/// </summary>
		private SetupCentralHubButtonBar _ButtonBar;

		/// <summary>
		/// <see cref="Sage.Windows.Forms.CRE.Shared.SolvinorLayoutControl"/> control that contains all of the visual components of a Setup Central form.
		/// </summary>
		private SolvinorLayoutControl _LayoutControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SetupCentralResources _resources = new SetupCentralResources();

		/// <summary>
		/// class Constructor.
		/// </summary>
		public SetupCentralHub()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Create the content area, subscribe to its events, and add it to the frame layout control's
			// content area
			this._ContentArea = new SetupCentralHubContent();
			// DoneClicked is handled here only to refresh the instructions, and it is not passed
			// on to the frame.
			this._ContentArea.TaskClicked += new TaskClickedEvent(ContentArea_TaskClicked);
			this._ContentArea.DoneClicked += new TaskClickedEvent(ContentArea_DoneClicked);
			this._LayoutControl.FrameLayoutControl.ContentAreaControl = this._ContentArea;

			// Create the command bar, subscribe to its events, and add it to the frame layout control's
			// command bar area
			this._ButtonBar = new SetupCentralHubButtonBar();
			this._ButtonBar.FinishLater += new System.EventHandler(ButtonBar_FinishLater);

			// -- Command bar button height is fixed.
			int CbHeight = this._ButtonBar.Height;

			// The bar's height is read before it is added to the layout, and its new parent is
			// then sized to match, so the layout cannot stretch the fixed-height bar.
			this._LayoutControl.FrameLayoutControl.FrameControlAreaControl = this._ButtonBar;
			if (this._ButtonBar.Parent != null)
			{
				this._ButtonBar.Parent.Height = CbHeight;
			}
			
			this._LayoutControl.FrameLayoutControl.ShowContentDescriptionArea = false;
			
			UpdateInstructions();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_resources != null)
				{
					_resources.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Public Members
		/// <summary>
		/// Event that launches a Setup Central task.
		/// </summary>
		public event TaskClickedEvent TaskClicked;

		/// <summary>
		/// Event that is fired when user clicks on the Done buttom.
		/// </summary>
		public event System.EventHandler FinishLater;

		/// <summary>
		/// Refreshes the state of the task bar (the desired effect is that the colors of the task buttons, 
		/// and any check marks next to the buttons update based on whether they have completed or not).
		/// </summary>
		/// 
		/// <param name="taskID">ID of task whose state changed.</param>
		public void RefreshTask(string taskID)
		{
			// The task's buttons are refreshed first, then the instructions, whose text depends on
			// how many tasks are complete.
			_ContentArea.RefreshTask(taskID);
			UpdateInstructions();
		}

		/// <summary>
		/// The auxiliary data and service object container used by Setup Central. This 
		/// allows us to share tasks and wizard blocks between Sage Simply products.
		/// </summary>
		public Sage.AOF.WorkingSet WorkingSet
		{
			get
			{
				return _workingSet;
			}
			set
			{
				// The content area gets the new working set at once. A null value is passed on as
				// well.
				_workingSet = value;
				if (_ContentArea != null)
				{
					_ContentArea.WorkingSet = _workingSet;
				}
			}
		}
		#endregion
		#region Private Members

		private Sage.AOF.WorkingSet _workingSet;
		
		/// <summary>
		/// Updates the instructions that are displayed at the top of Setup Central, which
		/// change depending on how many tasks the user has completed.
		/// </summary>
		private void UpdateInstructions()
		{
			_ContentArea.UpdateInstructions();
		}

		#endregion

		#region Recipient event handlers
		/// <summary>
		/// This handler simply relays the TaskClicked event fired by the Setup Central hub
		/// content area.
		/// </summary>
		/// 
		/// <param name="sender">The component (in this case, the Setup Central hub content area)
		/// that fired the event.</param>
		/// <param name="args">Event arguments describing the task that the user clicked.</param>
		private void ContentArea_TaskClicked(object sender, SetupCentralTaskClickedEventArgs args)
		{
			if (TaskClicked != null)
			{
				TaskClicked(sender, args);
			}
		}

		/// <summary>
		/// This handler exists to update the instructions in the content area when
		/// a task is marked as done.
		/// </summary>
		/// 
		/// <param name="sender">The component (in this case, the Setup Central hub content area)
		/// that fired the event.</param>
		/// <param name="args">Event arguments describing the task that the user clicked.</param>
		private void ContentArea_DoneClicked(object sender, SetupCentralTaskClickedEventArgs args)
		{
			UpdateInstructions();
		}

		/// <summary>
		/// This handler simply relays the Done event fired by the Setup Central command
		/// bar.
		/// </summary>
		/// 
		/// <param name="sender">The component (in this case, the Setup Central command bar)
		/// that fired the event.</param>
		/// <param name="e">Event arguments (not used)</param>
		private void ButtonBar_FinishLater(object sender, System.EventArgs e)
		{
			if (FinishLater != null)
			{
				// The event is raised with the hub as the sender rather than the button bar.
				FinishLater(this, System.EventArgs.Empty);
			}
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._LayoutControl = new SolvinorLayoutControl();
			this.SuspendLayout();
            this._LayoutControl.ApplicationTitle = "Setup Central";
			// 
			// _LayoutControl
			// 
			this._LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._LayoutControl.Location = new System.Drawing.Point(0, 0);
			this._LayoutControl.Name = "_LayoutControl";
			this._LayoutControl.Size = new System.Drawing.Size(848, 752);
			this._LayoutControl.TabIndex = 0;
			// 
			// SetupCentralHub
			// 
			this.Controls.Add(this._LayoutControl);
			this.Name = "SetupCentralHub";
			this.Size = new System.Drawing.Size(848, 752);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
