using System;
using System.Resources;
using Sage.AOF;
using Sage.UI.AppShell;
using Sage.Messaging;
using LanguageConstants = Sage.CRE.GeneralLedger.Public.LanguageConstants;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    /// <summary>
    /// This class handles the CloseMonth Task Completeion processing.
    /// </summary>
    public class CloseMonth : ISetupTask, IDisposable, IRequireWorkingSet
    {
        #region Fields

        const string _monthlyWorkflowsProviderFile = "AdditionalTools.acx";
        /// <summary>
        /// Both constants are sent together in the TaskInfo element below, so changing either one
        /// changes which provider task the shell is asked to run.
        /// </summary>
        const string _monthlyWorkflowsTaskID = "737DAE6C-ED44-4c26-971D-3B2630E7A00B";

        private Sage.AOF.WorkingSet _workingSet;
        private string _taskID = "";

        private SetupCentralResources _resources = new SetupCentralResources();

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor, initializes a CloseMonth instance.
        /// </summary>
        public CloseMonth()
        { 
        }
        /// <summary>
        /// Disposes of the CloseMonth instance.
        /// </summary>
        ~CloseMonth()
        {
            Dispose(false);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Opens the Monthly Workflows task.
        /// </summary>
        public bool Invoke()
        {
            // Without a working set or an AppShell entry nothing is opened, and the method still
            // returns false.
            if (null != WorkingSet && WorkingSet.Contains("AppShell"))
            {
                IAppShell appShell = (IAppShell)WorkingSet.GetValue("AppShell");
                if (null != appShell)
                {
                    IMessageTypeDescriptor openWorkflowMessage = new MessageTypeDescriptor(tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER);
                    // The values go into the XML attributes unescaped, so they must not contain
                    // quotes, ampersands or angle brackets.
                    openWorkflowMessage.ExtendedXml = string.Format("<TaskInfo Provider=\"{0}\" TaskID=\"{1}\"/>", _monthlyWorkflowsProviderFile, _monthlyWorkflowsTaskID);
                    appShell.LocalMessageBoard.SendMessage(openWorkflowMessage.Xml, null);
                }
            }
            // Always false, whether or not the open message was sent.
            return false;
        }

        /// <summary>
        /// This task has no preconditions and can always be invoked.
        /// </summary>
        public bool CheckPreconditions()
        {
            return true;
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

        #endregion Properties

        # region IDispose Members

        /// <summary>
        /// Disposes of this CloseMonth.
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
    }
}
