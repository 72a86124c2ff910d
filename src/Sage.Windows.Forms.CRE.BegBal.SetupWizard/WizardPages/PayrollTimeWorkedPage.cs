using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using Sage.AOF;
using Sage.UI.AppShell;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Business.Shared;
using Sage.Windows.Forms.CRE.Payroll;
using Sage.Windows.Forms.CRE.Shared;
using Sage.Windows.Forms.CRE.Controls;
using Sage.Windows.Forms.CRE.SetupCentral;
using System.Data;
using Sage.Windows.Forms.Controls.WizardComponent;


namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard.WizardPages
{
	#region Payroll Time Worked

	/// <summary>
	/// Wizard page that loads employees' state and tax rows through the service, binds them to the
	/// time-worked grid, saves them on leaving and always releases the record locks.
	/// </summary>
	public class PayrollTimeWorkedPage : UIElementsBase
	{
		/// <summary>
		/// Key under which the connection info is passed to both the load and update commands.
		/// </summary>
		private const string TIMEWORKED_CONNECTION_NAME = "TimeWorkedConnection";

		private SettingsCoordinator _settings = new SettingsCoordinator();
		private WorkingSet          _wSet;
		private Sage.Business.CRE.TextService _textService;
		private DataSet _prData;
		private Sage.Windows.Forms.CRE.Shared.ServiceProxy _serviceProxy;
	
		#region private fields

		  private System.Windows.Forms.Panel _mainPagePanel;
		  private System.Windows.Forms.Label _instructions;
		  private Sage.Windows.Forms.CRE.Payroll.Employees.EmployeeTimeWorkedGrid _employeeTimeWorkedGrid;

		#endregion

		private System.ComponentModel.Container components = null;

		#region private properties

		  private Sage.Business.CRE.TextService TextService
		  {
			  get
			  {
				  if (_textService == null)
				  {
					  _textService = _wSet.GetValue("TextService") as Sage.Business.CRE.TextService;
				  }

				  return _textService;
			  }
		  }

		private Sage.Data.CRE.AccountingConnectionInfo _timeWorkedDBConnection;

		  private Sage.Windows.Forms.CRE.Shared.ServiceProxy ServiceProxy
		  {
			  get
			  {
				  if (_serviceProxy == null)
				  {
					  _serviceProxy = new Sage.Windows.Forms.CRE.Shared.ServiceProxy(
						  Sage.Windows.Forms.CRE.SetupCentral.SharedStaticHelpers.GetAccountingConnection(_wSet),
						  TextService.GetText("//Title"));
				  }
				
				  return _serviceProxy;
			  }
		  }

		/// <summary>
		/// Loaded lazily and cached until the page is left, where it is reset to null so the next
		/// visit reloads fresh rows. Stays null if the service returns no "PRData" entry.
		/// </summary>
		private DataSet PRData
		{
			get
			{
				if (_prData == null)
				{
					// Populate the working data table that we will use in this wizard page
					System.Collections.Hashtable htParameters = new System.Collections.Hashtable();
					htParameters.Add(TIMEWORKED_CONNECTION_NAME, DBConnectionInfo);
					Hashtable hResults = ServiceProxy.ExecuteAndReturn(string.Format("{0}:{1}", "PR_Entity_Commands", "PRGetEmployeeStatesAndTaxesForEnteringTimeWorked"), htParameters, new string[]{"PRData"});

					if (hResults != null && hResults.Contains("PRData"))
					{
						_prData = (DataSet)hResults["PRData"];
					}
				}

				return _prData;
			}
		}


		private Sage.Data.CRE.AccountingConnectionInfo DBConnectionInfo
		{
			get
			{
				if (_timeWorkedDBConnection == null)
				{
					// Get the database connection info from the WorkingSet.
					_timeWorkedDBConnection = SharedStaticHelpers.GetAccountingConnection(_wSet);
				}

				return _timeWorkedDBConnection;
			}
		}

		#endregion

		public PayrollTimeWorkedPage(object workingSet) : base(workingSet)
		{
			_wSet = workingSet as WorkingSet;

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			base.Description = TextService.GetText("//PRPages/PRTimeWorkedPage/PageDescription");
			_instructions.Text = TextService.GetText(_instructions.Text);

			_settings.BucketName = "BeginningBalances_PRTimeWorked";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region overrides
		/// <summary>
		/// Called when the element is activated.
		/// </summary>
		/// <returns></returns>
		public override bool OnElementActivate()
		{
			// The unboxing cast throws if "PreviewMode" is missing or not a bool.
			if (((bool)_wSet.GetValue("PreviewMode") == false))
			{
				// Check if this is at least the 2nd time the user has been here
				if (this.WasActivatedOnce == true && this.PRData != null)
				{
					// The first visit binds the grid in OnOneTimePreActivate; later visits rebind
					// to the reloaded data set because the previous one was dropped on deactivate.
					// With no data the grid keeps what it showed.
					_employeeTimeWorkedGrid.EmployeeStatesTable = this.PRData.Tables["PREmployeeStates"];
				}
			}

			return base.OnElementActivate();
		}


		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			if (((bool)_wSet.GetValue("PreviewMode") == false))
			{
				try
				{
					// Save the grid settings
					_settings.SaveSettings();

					// Reading PRData here reloads from the service if it was not yet loaded, which
					// also happens when nothing was shown.
					if (this.PRData != null)
					{
						// Update the modified data to the database
						System.Collections.Hashtable htParameters = new System.Collections.Hashtable();
						htParameters.Add("PRData", this.PRData);
						htParameters.Add(TIMEWORKED_CONNECTION_NAME, DBConnectionInfo);
						// Saves whatever changes the grid made to the cached data set.
						ServiceProxy.Execute(string.Format("{0}:{1}", "PR_Entity_Commands", "PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked"), htParameters);
					}
				}
				finally
				{
					// Make sure we unlock the resources
					ServiceProxy.Execute(String.Format("{0}:{1}", "PR_Entity_Commands", "PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked"));
					// Clearing the cache after unlocking forces the next activation to load again
					// rather than reuse unlocked data.
					_prData = null;
				}
			}

			// Let the wizard do the default behavior on page exit. For more information, check the WizardComponent.WizardPageBase class from the help file.
			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// Called when the element is about to be activated for the first time.
		/// </summary>
		/// <returns></returns>
		public override bool OnOneTimePreActivate()
		{
			// With no data the grid is left uninitialized, and later activations would pass a null
			// data set to the grid.
			if (((bool)_wSet.GetValue("PreviewMode") == false) && this.PRData != null)
			{
				_employeeTimeWorkedGrid.Initialize(this.PRData.Tables["PREmployeeStates"], _settings);
			}

			return base.OnOneTimePreActivate();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._mainPagePanel = new System.Windows.Forms.Panel();
			this._instructions = new System.Windows.Forms.Label();
			this._employeeTimeWorkedGrid = new Sage.Windows.Forms.CRE.Payroll.Employees.EmployeeTimeWorkedGrid();
			this._mainPagePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainPagePanel
			// 
			this._mainPagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._mainPagePanel.Controls.Add(this._employeeTimeWorkedGrid);
			this._mainPagePanel.Controls.Add(this._instructions);
			this._mainPagePanel.Location = new System.Drawing.Point(0, 0);
			this._mainPagePanel.Name = "_mainPagePanel";
			this._mainPagePanel.Size = new System.Drawing.Size(488, 400);
			this._mainPagePanel.TabIndex = 0;
			// 
			// _instructions
			// 
			this._instructions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._instructions.Location = new System.Drawing.Point(8, 8);
			this._instructions.Name = "_instructions";
			this._instructions.Size = new System.Drawing.Size(472, 64);
			this._instructions.TabIndex = 0;
			this._instructions.Text = "//PRPages/PRTimeWorkedPage/Instructions";
			// 
			// _employeeTimeWorkedGrid
			// 
			this._employeeTimeWorkedGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._employeeTimeWorkedGrid.Location = new System.Drawing.Point(0, 72);
			this._employeeTimeWorkedGrid.Name = "_employeeTimeWorkedGrid";
			this._employeeTimeWorkedGrid.Size = new System.Drawing.Size(480, 304);
			this._employeeTimeWorkedGrid.TabIndex = 1;
			// 
			// PayrollTimeWorkedPage
			// 
			this.Controls.Add(this._mainPagePanel);
			this.Name = "PayrollTimeWorkedPage";
			this.Size = new System.Drawing.Size(500, 400);
			this._mainPagePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}

	#endregion
	  #region PRSilentPostCheckElement
      
	/// <summary>
	/// Encapsulates a hidden UI element that allows displaying a busy wait window while
	/// the applet is processing the posting of beginning balance check transactions.
	/// </summary>
	public class PRSilentPostCheckElement : NonUIElementsBase
	{
		/// <summary>
		/// Hidden element that starts the silent check-posting task and blocks in a wait window
		/// until the task registry reports it has ended.
		/// </summary>
		private WorkingSet _wSet;
		private IActiveTaskRegistry _taskRegistry;
		private string _taskID;
		/// <summary>
		/// Polled from the wait worker and cleared by the registry event, so it is read and written
		/// from different threads.
		/// </summary>
		private bool _bTaskActive;
		private string _sPostChecksMessage;
      
		  public PRSilentPostCheckElement(object workingSet) : base(workingSet)
		  {
			  _wSet = base.WorkingSetReference();
		  }

		  public override bool OnElementActivate()
		  {
			  InitializeText();

			  // Subscribed before the task is invoked so an early unregistration is not missed.
			  TaskRegistry.RegistryChanged += new ActiveTaskRegistryChangedHandler(TaskRegistry_RegistryChanged);
			  Sage.Business.CRE.TextService text = _wSet.GetValue("TextService") as Sage.Business.CRE.TextService;
			  if (text != null && !(bool)_wSet.GetValue("PreviewMode"))
			  {
				  string sTaskXml = SharedStaticHelpers.GetTaskXML(_wSet, text.GetText("//PRPages//ManualChecksPage//SilentPostChecksTaskXmlKey"));
				  _taskID = SharedStaticHelpers.GetTaskID(sTaskXml);

				  // Make sure that we will wait so that the wizard will harmonically continue
				  // Important!!! We need to set this variable only after initializeing _taskID
				  _bTaskActive = true;

				  // Started only after _taskID and _bTaskActive are set, so the unregister event
				  // can match the ID and clear the flag.
				  SharedStaticHelpers.InvokeTaskFromXml(_wSet, sTaskXml, true);
			  }

			  // If the text service is missing, or in preview mode, no task is started and _bTaskActive stays false, so
			  // the wait returns at once.
			  WaitProgress.ShowDialog(new WorkerDelegate(WaitForPostChecksToComplete), _sPostChecksMessage);

			  return base.OnElementActivate();
		  }
		  
		  public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		  {
			  // Removing a new delegate instance works because delegate equality compares target
			  // and method.
			  TaskRegistry.RegistryChanged -= new ActiveTaskRegistryChangedHandler(TaskRegistry_RegistryChanged);
			  _taskID = null;

			  return base.OnElementDeactivate(eDirection);
		  }
      
		  private void InitializeText()
		  {
			  Sage.Business.CRE.TextService text = _wSet.GetValue("TextService") as Sage.Business.CRE.TextService;
			  if (text != null)
			  {
				  _sPostChecksMessage = text.GetText("//PRPages//ManualChecksPage//PostBegBalCheckMessage");
			  }
		  }

		  private void WaitForPostChecksToComplete(object sender, WorkerEventArgs args)
		  {
			  // Checks every 500 ms; waits with no limit if the task never unregisters.
			  while (_bTaskActive)
			  {
				  Thread.Sleep(500);
			  }
		  }

		  private IActiveTaskRegistry TaskRegistry
		  {
			  get
			  {
				  if (_taskRegistry == null)
				  {
					  IActiveTaskRegistryProvider app = (IActiveTaskRegistryProvider)_wSet.GetValue("AppShell");
					  if (app != null)
					  {
						  _taskRegistry = app.ActiveTaskRegistry;
					  }
				  }

				  return _taskRegistry;
			  }
		  }
      
		  private void TaskRegistry_RegistryChanged(object sender, ActiveTaskRegistryChangedArgs e)
		  {
			  // A null or empty task ID makes any unregistering task end the wait.
			  if (!e.Registering && (e.Task.ID == _taskID || _taskID == null || _taskID == String.Empty))
			  {
				  _bTaskActive = false;
			  }
		  }

		  
	  }
	      
	#endregion	
	
}
