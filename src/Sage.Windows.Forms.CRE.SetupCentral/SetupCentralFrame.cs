using System;

using Sage.AOF;
using Sage.Messaging;
using Sage.Windows.Forms.AOF;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// This user control class contains the basic structure of the Setup Central application in
	/// Solvinor Newport. It displays any Welcome pages defined in the application's configuration
	/// file, then moves on to displaying Setup Central itself. This user control is typically hosted
	/// by the SetupCentralContentWindow
	/// </summary>
	public class SetupCentralFrame : System.Windows.Forms.Form, IMessageTarget
	{
		/// <summary>
		/// Registered message ID.
		/// </summary>
		public const  string CLOSE_SETUP_CENTRAL_MSG_ID  = "CloseSetupCentral";

		private Sage.UI.AppShell.IAppShell				_appShell;
		private System.Collections.Hashtable			_controlsByTaskID    = new System.Collections.Hashtable();
		private IWizard									_activeWizard;
		private ISetupTask								_activeTask;
		private Sage.Business.CRE.SetupCentral.ConfigurationService       _config = new Sage.Business.CRE.SetupCentral.ConfigurationService();
		private Sage.Data.CRE.AccountingConnectionInfo   _accountingConnectionInfo;
		private ChecklistTaskLauncher                    _checklistLauncher;
		private bool									_bCloseOnTaskComplete;
		private WelcomePagesWizard						_welcomePages;
		private SetupCentralHub							_hub;
		private System.ComponentModel.Container			components = null;
		private bool									_handlingTaskClick = false;
		private ValidationControlAgent					_validationControlAgent;
		private SetupCentralResources					_resources = new SetupCentralResources();
		private Sage.AOF.WorkingSet						_sharedWorkingSet = new Sage.AOF.WorkingSet();
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// 
		/// <param name="appShell">The application shell that will host this user control.</param>
		public SetupCentralFrame(Sage.UI.AppShell.IAppShell appShell)
		{
			// The connection is set up before the working set is filled, because
			// _accountingConnectionInfo is stored in it right below.
			InitializeComponent();
			InitializeConnection();

			_appShell = appShell;
			_checklistLauncher = new ChecklistTaskLauncher(_appShell);

			// Create shared working set and add commonly used items to it
			_sharedWorkingSet.AddValue("AccountingConnection", _accountingConnectionInfo);
			_sharedWorkingSet.AddValue("AppShell", _appShell);
			_sharedWorkingSet.AddValue("ChecklistTaskLauncher", _checklistLauncher);
            // Registering under CLOSE_SETUP_CENTRAL_MSG_ID sends close requests to ReceiveMessage.
            // Dispose removes the same registration.
            _sharedWorkingSet.MessageBoard(Sage.AOF.WorkingSetScope.Local).TargetCache.AddRunningTarget(CLOSE_SETUP_CENTRAL_MSG_ID, this);

			// This runs last so the welcome pages or hub get the fully filled shared working set.
			ShowCurrentControl();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// base.Dispose runs in finally, so the form is still disposed if a cleanup step
			// throws.
			try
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

					if (_checklistLauncher != null)
					{
						_checklistLauncher.Dispose();
					}

					if(_sharedWorkingSet != null)
					{
						_sharedWorkingSet.MessageBoard(Sage.AOF.WorkingSetScope.Local).TargetCache.RemoveRunningTarget(CLOSE_SETUP_CENTRAL_MSG_ID, this);
					}

					// This releases pooled connections whose string matches this frame's
					// connection, and then clears it so a second call does nothing.
					RemoveConnectionsFromPool();
					RemoveValidationController();
				}
			}
			finally
			{
				base.Dispose( disposing );
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetupCentralFrame));
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(960, 781);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SetupCentralFrame";
			this.Text = "SetupCentralFrame";
		}
		#endregion

		#region Recipient event handlers
		/// <summary>
		/// Handles the TaskClicked event that's exposed by the Setup Central hub.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="args">Event arguments describing the task the user clicked.</param>
		private void Hub_TaskClicked(object sender, SetupCentralTaskClickedEventArgs args)
		{
			// This guard drops re-entrant clicks, such as a second click raised while a wizard or
			// process is loading or running modally.
			if (!_handlingTaskClick)
			{
				_handlingTaskClick = true;

				try
				{
					// If the wizard for the task ID has already been loaded, make it the active control.
					if (_controlsByTaskID.Contains(args.TaskID) == true)
					{
						// A task whose wizard is already loaded is brought back instead of being
						// created a second time.
						this.ActiveControl = (System.Windows.Forms.Control)_controlsByTaskID[args.TaskID];
						this.ActiveControl.BringToFront();
					}
						// otherwise, we need to load the wizard from the configuration file, and make it the active control.
					else
					{
						// get the configuration node for the task
						System.Xml.XmlNode taskNode = this._config.GetTaskConfiguration(args.TaskID);
						if (taskNode != null)
						{
							// determine what type of task is being invoked
							System.Xml.XmlNodeReader nodeReader = new System.Xml.XmlNodeReader(taskNode);
							// MoveToContent places the reader on the task element so its
							// attributes can be read.
							nodeReader.MoveToContent();

							System.Windows.Forms.Cursor oldCurrent = System.Windows.Forms.Cursor.Current;
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

							try
							{
								// The TaskType attribute is required here, because a missing one
								// is null and ToUpper would throw. Any value other than PROCESS is
								// treated as a wizard.
								if (nodeReader["TaskType"].ToUpper() == "PROCESS")
								{
									InvokeTask(taskNode, args.TaskID);
								}
								else
								{
									CreateWizard(taskNode, args.TaskID);
								}
							}
							catch (Exception e)
							{
								Sage.Windows.Forms.CRE.Shared.StandardExceptionHandler exceptionHandler = new Sage.Windows.Forms.CRE.Shared.StandardExceptionHandler("Setup Central");

								// exceptionHandler returns False if this exception is not expected
								// throw new exception to allow exception handler to handle
								if(exceptionHandler.HandleException(e) == false)
								{									
									// Exceptions the standard handler does not accept are thrown
									// again, wrapped, to the caller.
									throw new Exception(e.Message, e);
								}
							}
							finally
							{
								// The previous cursor comes back even when loading fails.
								System.Windows.Forms.Cursor.Current = oldCurrent;
							}
						}
					}
				}
				finally
				{
					// Reset in finally, so a failed launch does not block every later click.
					_handlingTaskClick = false;
				}
			}
		}

		/// <summary>
		/// Handles the Done event that's exposed by the Setup Central hub.  Closes Setup Central.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="e">Event arguments (not used)</param>
		private void Hub_FinishLater(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Handles the WelcomePagesCompleted event that's exposed by the collection of Welcome pages 
		/// blocks in simple wizard mode.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="e">Event arguments (not used)</param>
		private void WelcomePagesCompleted(object sender, EventArgs e)
		{
			// The state is recorded before ShowCurrentControl, because that method reads it to
			// choose the hub over the welcome pages.
			_config.SetupCentralState = Sage.Business.CRE.SetupState.NotFirstRun;
			
			// welcome pages are hidden and the hub is displayed
			ShowCurrentControl();
		}
        
		/// <summary>
		/// Handles the FinishLater event that's exposed by the collection of Welcome pages
		/// blocks in simple wizard mode.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="e">Event arguments (not used)</param>
		private void WelcomePages_FinishLater(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Handles the Close event that's exposed by classes that implement the IWizard interface.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="args">Event arguments describing the task (if any) that was associated with the wizard.</param>
		private void Wizard_Close(object sender, WizardEventArgs args)
		{
			// Removing the wizard shows the hub again. Refresh then repaints the task, whose state
			// is left as it was, either Launched or Complete.
			RemoveWizard(args.WizardID);
			this._hub.RefreshTask(args.WizardID);
		}

		/// <summary>
		/// Handles the Finish event that's exposed by classes that implement the IWizard interface.
		/// </summary>
		/// <param name="sender">The user control that fired the event</param>
		/// <param name="args">Event arguments describing the task (if any) that was associated with the wizard.</param>
		private void Wizard_Finish(object sender, WizardEventArgs args)
		{
			RemoveWizard(args.WizardID);
			// Only Finish marks a task Complete, while Close leaves its recorded state alone.
			this._config.SetSetupTaskState(args.WizardID, Sage.Business.CRE.SetupCentral.SetupTaskState.Complete);
			this._hub.RefreshTask(args.WizardID);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Initializes the database connection to establish a connection pool. Also 
		/// contains code to load the CompanyDataFolderConnection into a connection 
		/// object.
		/// </summary>
		private void InitializeConnection()
		{
			Sage.Data.CRE.CRESession session = Sage.Data.CRE.CRESessionFactory.GetCRESession();

			Sage.Data.CRE.ConnectionProvider.EstablishCoreConnection(session);
			// A fresh GUID flag is stamped on the connection on each construction.
			session.CompanyDataFolderConnection.SetFlag("GUID", System.Guid.NewGuid().ToString());

			this._accountingConnectionInfo = session.CompanyDataFolderConnection;
		}

		private void RemoveConnectionsFromPool()
		{
			if (this._accountingConnectionInfo != null)
			{
				Sage.Data.CRE.ConnectionPool pool = new Sage.Data.CRE.ConnectionPool();

				System.Collections.ArrayList connections = Sage.Data.CRE.ConnectionPool.GetConnections();
				foreach (System.Data.IDbConnection connection in connections)
				{
					// Connection strings are matched without regard to case, so every pooled
					// connection to the same data folder is released.
					if (String.Compare(connection.ConnectionString, _accountingConnectionInfo.ConnectionString, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
					{
						pool.ReleaseConnection(connection);
					}
				}

				_accountingConnectionInfo = null;
			}
		}

		/// <summary>
		/// Displays the first control when the user control frame is opened, which will either be 
		/// the set of Welcome pages blocks, or the Setup Central hub.
		/// </summary>
		private void ShowCurrentControl()
		{
			// On FirstRun the welcome pages appear, and any other state goes straight to the hub.
			if (this._config.SetupCentralState == Sage.Business.CRE.SetupState.FirstRun)
			{
				this.ShowWelcomePages();
			}
			else
			{
				this.ShowHub();
			}
		}
        
		/// <summary>
		/// Display Welcome pages on First Run of application.
		/// </summary>
		private void ShowWelcomePages()
		{
			// Create control if necessary
			if (_welcomePages == null)
			{
				_welcomePages = new WelcomePagesWizard(_sharedWorkingSet);
				_welcomePages.WelcomePagesCompleted += new EventHandler(WelcomePagesCompleted);
				_welcomePages.FinishLater += new EventHandler(WelcomePages_FinishLater);
				Controls.Add(_welcomePages);
			}

			// Whatever control was active before is hidden so only one fills the form.
			if (this.ActiveControl != null && this.ActiveControl != _welcomePages)
			{
				this.ActiveControl.Hide();
			}

			this.ActiveControl = _welcomePages;
			_welcomePages.Dock = System.Windows.Forms.DockStyle.Fill;
			_welcomePages.Show();
			_welcomePages.Focus();
		}

		/// <summary>
		/// Displays the Setup Central hub.
		/// </summary>
		private void ShowHub()
		{
			// Create hub if necessary
			if (_hub == null)
			{
				// The hub is created once and reused. Its handlers are wired only at creation, so
				// they are never added twice.
				_hub = new SetupCentralHub();
				_hub.TaskClicked += new TaskClickedEvent(this.Hub_TaskClicked);
				_hub.FinishLater += new System.EventHandler(this.Hub_FinishLater);
				// The working set is set after the handlers and passed on to the content area.
				_hub.WorkingSet = _sharedWorkingSet;
				Controls.Add(_hub);
			}

			if (this.ActiveControl != null && this.ActiveControl != _hub)
			{
				this.ActiveControl.Hide();
			}

			this.ActiveControl = _hub;
			_hub.Dock = System.Windows.Forms.DockStyle.Fill;
			_hub.Show();
			_hub.Focus();
		}

		/// <summary>
		/// Hide Setup Central
		/// </summary>
		private void HideHub()
		{
			if (_hub != null)
			{
				// The hub is undocked as well as hidden so the wizard control can fill the form.
				_hub.Dock = System.Windows.Forms.DockStyle.None;
				_hub.Hide();
			}
		}

		/// <summary>
		/// Creates and launches the Form or user control that implements the IWizard interface
		/// described by a particular task node.
		/// </summary>
		/// <param name="taskNode">The <XmlNode> that describes a task in Setup Central.</param>
		/// <param name="taskID">Identifier for the task.</param>
		private void CreateWizard(System.Xml.XmlNode taskNode, string taskID)
		{
			try
			{
				// Retrieve wizard configuration information
				System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(taskNode);
				reader.MoveToContent();

				IWizard wizard = null;
				try
				{
					// A creation or cast failure shows a message and leaves wizard null, which
					// skips the launch without throwing.
					wizard = (IWizard)Sage.Activation.TypeFactory.CreateDotNetComponent( reader["Assembly"],
						reader["Type"], reader["Codebase"]);
				}
				catch (Sage.Activation.TypeFactoryException exception)
				{
					System.Windows.Forms.MessageBox.Show(exception.Message, _resources.GetString("SetupCentralCaption"));
				}
				catch (System.InvalidCastException)
				{
					System.Windows.Forms.MessageBox.Show(String.Format(_resources.GetString("InvalidCastToWizard"), reader["Title"]), _resources.GetString("SetupCentralCaption"));
				}

				if(wizard != null)
				{
					if(wizard is IRequireWorkingSet)
					{
						((IRequireWorkingSet)wizard).WorkingSet = _sharedWorkingSet;
					}

					// The ID is set before events are wired, because the Close and Finish handlers
					// use it as the key.
					wizard.WizardID = taskID;

					// Create the wizard
					string strMessage = "";
					// strMessage gets the list of unmet dependencies and is reused for the preview
					// notice or the error.
					bool bCanRunWizard = this.AllDependenciesAreComplete(taskNode, taskID, ref strMessage);
					// Preview mode applies only when dependencies are unmet and the wizard
					// supports it. In that case CheckPreconditions is skipped.
					if (bCanRunWizard ||    // See if dependencies are met
						wizard.HasPreviewMode)   // -- OR --
					{
						// Preview mode means that we do show the launched wizard even if it's dependencies
						// have not been met, but we set it's PreviewMode property to true
						bool bPreviewMode = !bCanRunWizard; // We are in preview mode if preconditions have NOT been met...

						// Set the wizard to write-only mode if in preview mode
						wizard.PreviewMode = bPreviewMode;

						bool bCanContinue = false;

						// Check for final preconditions only if we are not in preview mode
						if (bPreviewMode == false)
						{
							bCanContinue = wizard.CheckPreconditions();
						}

						//	If there are no outstanding dependencies, or if we are just previewing
						//	the application, continue
						if (bCanContinue || bPreviewMode)
						{
							// Set control properties
							System.Windows.Forms.Control ctrl = wizard.HostControl;
							if(ctrl != null)
							{
								// The control is stored by task ID so a repeat click brings it
								// back and RemoveWizard can find it.
								_controlsByTaskID[taskID] = ctrl;
								_activeWizard = wizard;
								wizard.Close += new WizardEvent(Wizard_Close);
								wizard.Finish += new WizardEvent(Wizard_Finish);
								this.Controls.Add(ctrl);
								ctrl.Dock = System.Windows.Forms.DockStyle.Fill;

								// Hide hub and command ready
								this.HideHub();
								this.ActiveControl = ctrl;
								ctrl.Focus();

								// Record the "launched" state to the configuration file
								if (bPreviewMode == false && _config.GetSetupTaskState(taskID) != Sage.Business.CRE.SetupCentral.SetupTaskState.Complete)
								{
									_config.SetSetupTaskState(taskID, Sage.Business.CRE.SetupCentral.SetupTaskState.Launched);
								}

								// Present preview mode notification message, if applicable
								if (bPreviewMode)
								{
									strMessage += "\n\n";
									strMessage += String.Format(_resources.GetString("PreviewModeNotice"), reader["Title"]);
									System.Windows.Forms.MessageBox.Show(strMessage, _resources.GetString("PreviewModeCaption"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}

								AddValidationContoller();
							}
							else
							{
								System.Windows.Forms.MessageBox.Show(String.Format(_resources.GetString("NoControlProvided"), reader["Title"]), _resources.GetString("SetupCentralCaption"));
							}
						}
					}
					else
					{
						// An empty message here means dependencies were met but the wizard has no
						// preview mode, which leaves no specific text to show.
						if (strMessage == System.String.Empty)
						{
							strMessage = "Unknown error";
						}

						// Otherwise notify the user about unmet dependencies
						System.Windows.Forms.MessageBox.Show(strMessage, _resources.GetString("SetupCentralCaption"), 
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception e)
			{
				// Any failure removes the partly added control and brings the hub back before the
				// exception is thrown again.
				RemoveWizard(taskID);

				throw new Exception(e.Message, e);
			}
		}

		/// <summary>
		/// Invokes the behavior of a class that implements the ISetupTask interface.
		/// </summary>
		/// <param name="taskNode">The <XmlNode> that describes a task in Setup Central.</param>
		/// <param name="taskID">Identifier for the task.</param>
		private void InvokeTask(System.Xml.XmlNode taskNode, string taskID)
		{
			// Get task configuration information
			System.Xml.XmlNodeReader reader = new System.Xml.XmlNodeReader(taskNode);
			reader.MoveToContent();

			ISetupTask task = null;
			try
			{
				try
				{
					task = (ISetupTask)Sage.Activation.TypeFactory.CreateDotNetComponent(reader["Assembly"], reader["Type"], 
						reader["Codebase"]);
				}
				catch (Sage.Activation.TypeFactoryException exception)
				{
					System.Windows.Forms.MessageBox.Show(exception.Message, _resources.GetString("SetupCentralCaption"));
				}
				catch (System.InvalidCastException)
				{
					System.Windows.Forms.MessageBox.Show(String.Format(_resources.GetString("InvalidCastToTask"), reader["Title"]),
						_resources.GetString("SetupCentralCaption"));
				}

				if (task != null)
				{
					if(task is IRequireWorkingSet)
					{
						((IRequireWorkingSet)task).WorkingSet = _sharedWorkingSet;
					}

					// The ID is set before the task runs and is used for every state change below.
					task.TaskID = taskID;

					// Check for final precondition wizard
					bool canContinue = task.CheckPreconditions();

					//	If we can continue, then invoke the task
					if (canContinue)
					{
						// Launched is written before Invoke, and Complete only when Invoke returns
						// true. A Complete task is never moved back.
						if (_config.GetSetupTaskState(taskID) != Sage.Business.CRE.SetupCentral.SetupTaskState.Complete)
						{
							// Record the "launched" state to the configuration file
							_config.SetSetupTaskState(taskID, Sage.Business.CRE.SetupCentral.SetupTaskState.Launched);
						}

						_activeTask = task;
						if (task.Invoke())
						{
							_config.SetSetupTaskState(taskID, Sage.Business.CRE.SetupCentral.SetupTaskState.Complete);
						}
					}
				}
			}
			finally
			{
				// The finally block runs even when creation or Invoke throws, so the task is still
				// disposed and a pending close request carried out or the hub refreshed.
				_activeTask = null;

				if (task is IDisposable)
				{
					((IDisposable)task).Dispose();
				}

				if (this._bCloseOnTaskComplete)
				{
					this.Close();
				}
				else
				{
					this._hub.RefreshTask(taskID);
				}
			}
		}

		/// <summary>
		/// Hides, removes and disposes the user interface control associated with the launched task,
		/// then shows the hub again.
		/// </summary>
		/// <param name="taskID">Identifier for the task who's control should be removed.</param>
		private void RemoveWizard(string taskID)
		{
			try
			{
				// An unknown ID gives null from the Hashtable, so only the hub is shown again.
				System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)_controlsByTaskID[taskID];
				if (ctrl != null)
				{
					ctrl.Hide();

					if (this.Controls.Contains(ctrl))
					{
						this.Controls.Remove(ctrl);
					}

					ctrl.Dispose();
					_controlsByTaskID.Remove(taskID);
					RemoveValidationController();
				}
			}
			catch {}

			_activeWizard = null;
			this.ShowHub();
		}

		/// <summary>
		/// Determines if all necessary dependencies per the task configuration
		/// node have been met. The optional configuration node will have zero or
		/// more dependency nodes under it, each containing the id of the
		/// dependency setup task.  For each of this dependency, if the state of
		/// the dependency task has been marked as "complete" in the configuration
		/// file then it is taken.  Returns true if all the dependency 
		/// setup tasks have been marked as complete.
		/// </summary>
		/// <param name="node">The <XmlNode> that describes a task in Setup Central.</param>
		/// <param name="taskID">Identifier for the task.</param>
		/// <param name="strMessage">String update with error message.</param>
		/// <returns>True if all dependencies have been met, false otherwise.</returns>
		private bool AllDependenciesAreComplete(System.Xml.XmlNode node, string taskID, ref string strMessage)
		{
			bool retValue = true;

			if (node != null)
			{
				// ".//" matches Dependency elements at any depth under the node. An empty list
				// leaves the result true.
				System.Xml.XmlNodeList depends = node.SelectNodes(".//Dependencies/Dependency");

				if (depends != null)
				{
					// Collection of task titles with incomplete dependencies
					System.Collections.Specialized.StringCollection dependTasks = new System.Collections.Specialized.StringCollection();

					System.Xml.XmlNodeReader reader = null;
					foreach (System.Xml.XmlNode dependNode in depends)
					{
						reader = new System.Xml.XmlNodeReader(dependNode);
						reader.MoveToContent();
	
						// Any state other than Complete, including an unknown ID, counts as unmet.
						if (this._config.GetSetupTaskState(reader["ID"]) != Sage.Business.CRE.SetupCentral.SetupTaskState.Complete)
						{
							retValue = false;

							// Record the title of the task with which we have conflicting dependencies
							System.Xml.XmlNode nConfig = this._config.GetTaskConfiguration(reader["ID"]);
							// A dependency with no configuration still fails the check but is left
							// out of the listed titles.
							if (nConfig != null)
							{
								System.Xml.XmlNodeReader irConfig = new System.Xml.XmlNodeReader(nConfig);
								irConfig.MoveToContent();

								dependTasks.Add(irConfig["Title"]);
							}
						}
					}

					// Create the message if needed
					if (!retValue)
					{
						System.Xml.XmlNodeReader taskConfig = new System.Xml.XmlNodeReader(node);
						taskConfig.MoveToContent();

						// Each unmet title is added on its own tab-indented line under the
						// formatted heading.
						strMessage = String.Format(_resources.GetString("IncompleteDependencies"), taskConfig["Title"]);
						foreach (string task in dependTasks)
						{
							strMessage += "\n\t";
							strMessage += task;
						}
					}
				}
			}

			return retValue;
		}

		/// <summary>
		/// Called when the content window containing this user control is about
		/// to close, to determine if all launched tasks are done running. If a
		/// launched Idle or Wizard task is ready to close, this method allows
		/// it to do cleanup immediately; tasks will be given the opportunity to
		/// cancel this shutdown process and stay open, if they need to for any
		/// reason (for example, a Wizard might not want to close if it is running
		/// in preview mode).
		/// </summary>
		/// <returns>True if allowed to close; false otherwise.</returns>
		public bool CanClose()
		{
			bool retVal = false;

			// With nothing running, closing is allowed. An active process task always blocks it,
			// because it is not asked.
			if (_activeWizard == null && _activeTask == null)
			{
				retVal = true;
			}
			else if (_activeWizard != null)
			{
				retVal = _activeWizard.CanClose();
			}

			return retVal;
		}
        
		/// <summary>
		/// Called when the content window containing this user control
		/// is closing. This method notifies any launched tasks that the
		/// window is going away, and allows them to save any transient
		/// information, if they desire to.
		/// </summary>
		public void OnContentWindowClose()
		{
			if (_activeWizard != null)
			{
				// RemoveValidationController is called only when a wizard is active, because the
				// agent is added only for wizard launches.
				_activeWizard.OnContentWindowClose();
				RemoveValidationController();
			}
		}
		
		/// <summary>
		/// Add a controller that will listen to the IsValid events from IWizard objects, etc.
		/// </summary>
		private void AddValidationContoller()
		{
			// Only one agent exists at a time. Later launches reuse it until it is removed.
			if (_validationControlAgent == null)
			{
				_validationControlAgent = new ValidationControlAgent();
				_validationControlAgent.TargetForm = this;

				_validationControlAgent.InstanceName = "SetupCentralFrame Validation Controller";
				_validationControlAgent.Activate(this._sharedWorkingSet);
			}
		}

		/// <summary>
		/// Remove controller interfacing with child task/wizard.
		/// </summary>
		private void RemoveValidationController()
		{
			if (_validationControlAgent != null)
			{
				_validationControlAgent.Dispose();
				_validationControlAgent = null;
			}
		}
		#endregion

		/// <summary>
		/// Handle incoming messages (IMessageTarget interface).
		/// </summary>
		/// <param name="xmlTypeDescriptor">An <see cref="IMessageTypeDescriptorReader"/> formatted string.
		///	For more information, see the documentation for the <see cref="MessageTypeDescriptorXmlAdapter"/> class.</param>
		/// <param name="argument">Context/user defined message argument.</param>
		public void ReceiveMessage( string xmlTypeDescriptor, object argument )
		{
			Sage.Messaging.IMessageTypeDescriptorReader reader = new Sage.Messaging.MessageTypeDescriptorReader(xmlTypeDescriptor);

			// Other message IDs are ignored.
			if(reader.MessageId == CLOSE_SETUP_CENTRAL_MSG_ID)
			{
				if (this._activeWizard != null)
				{
					// If there is an active wizard, just close and go.
					this.Close();
				}
				else if (this._activeTask != null)
				{
					// Otherwise, set a flag to close when the task has completed.
					this._bCloseOnTaskComplete = true;
				}
				else
				{
					// With nothing running, close at once.
					this.Close();
				}
			}
		}
	}
}
