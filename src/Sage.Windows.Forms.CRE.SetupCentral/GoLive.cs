using System;
using System.Text;
using System.Windows.Forms;
using Sage.AOF;
using Sage.AOF.Provider;
using Sage.Business.Shared;
using Sage.Data.AOF;
using Sage.Messaging;
using Sage.Messaging.Adapters.MessageBoardAdapter;
using Sage.UI.AppShell;
using Sage.UI.Core;
using Sage.UO.Account;
using Sage.Windows.Forms.CRE.Printing;
using Sage.Windows.Forms.CRE.Shared;
using Sage.Business.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    /// <summary>
    /// This class handles the GoLive Task Completeion processing.
    /// </summary>
    public class GoLive : ISetupTask, IDisposable, IRequireWorkingSet
    {
        #region Fields
        private Sage.AOF.WorkingSet _workingSet;

        private ConfigurationService _config = new ConfigurationService();
        private SetupCentralResources _resources = new SetupCentralResources();
        private string _taskID = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor, initializes a GoLive instance.
        /// </summary>
        public GoLive()
        { 
        }
        /// <summary>
        /// Disposes of the GoLive instance.
        /// </summary>
        ~GoLive()
        {
            Dispose(false);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Executes a command through the service proxy to complete setup and 
        /// display the completion page.
        /// </summary>
        public bool Invoke()
        {
            // Prior periods are closed and the state moved to PostSetup only in setup mode. The
            // next-steps page and the close message below run in either mode.
            if (_config.DataFolderSettings.SetupMode)
            {
                ServiceProxy proxy = new ServiceProxy(SharedStaticHelpers.GetAccountingConnection(WorkingSet), _resources.GetString("GoLiveCaption"));
                // SetupState is assigned after this call, so if Execute throws, the data folder
                // keeps its current setup state.
                proxy.Execute(string.Format("{0}:{1}", "GL_Entity_Commands", "CloseAllPriorPeriods"));
                _config.DataFolderSettings.SetupState = Sage.Business.CRE.SetupState.PostSetup;
            }
            // Launch the Next Steps page.
            if (WorkingSet.Contains("ChecklistTaskLauncher"))
            {
                ChecklistTaskLauncher launcher = (ChecklistTaskLauncher)WorkingSet.GetValue("ChecklistTaskLauncher");
                if (launcher != null)
                {
                    launcher.LaunchPage("ReqInfoCompletionPages/CompletionPage.html", _resources.GetString("NextStepsPageTitle"));
                }
            }
            // This is sent last so the next-steps page is launched before the setup screen is
            // asked to close.
            WorkingSet.MessageBoard(WorkingSetScope.NearestTask).SendMessage(new MessageTypeDescriptor("CloseSetupCentral").Xml, null);
            // Always true, even when the launcher is absent and no page is shown.
            return true;
        }

        public bool CheckPreconditions()
        {
            bool proceed = true;
            // The prompt appears only in setup mode when an earlier task is unfinished. Otherwise
            // the method always returns true.
            if (_config.DataFolderSettings.SetupMode &&
                !_config.AllPriorTasksAreComplete(TaskID))
            {
                // Button2 is No, so pressing Enter on this prompt cancels go-live.
                DialogResult response = MessageBox.Show(
                    _resources.GetString("GoLiveIncompleteTasksWarning"),
                    _resources.GetString("GoLiveCaption"), 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);
                if (response == DialogResult.No)
                {
                    proceed = false;
                }
            }
            return proceed;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the identity of this Setup Task
        /// </summary>
        public string TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }

        #endregion Properties

        #region IDispose Members

        /// <summary>
        /// Disposes of this GoLive.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Closes and releases all resources of this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, so _resources is released only through an explicit
            // Dispose call.
            if (disposing)
            {
                // Closes and releases just the resources of this instance.
                if (null != _resources)
                {
                    _resources.Dispose();
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the WorkingSet for this instance.
        /// </summary>
        public Sage.AOF.WorkingSet WorkingSet
        {
            get
            {
                return _workingSet;
            }
            set
            {
                _workingSet = value;
            }
        }
    }
}
