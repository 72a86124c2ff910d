/*
 * Connects the beginning balances wizard to the IWizard and IRequireWorkingSet contracts. The
 * caller supplies a WorkingSet. On the first read of HostControl, the class builds a BBWizardHost,
 * copies selected entries plus PreviewMode and WizardID into the host's own working set, and
 * subscribes to the host's Finish and Close. Those host events are then raised again as
 * WizardEvents that carry WizardID. WorkingSet must be set before HostControl is first read,
 * because _wSet is dereferenced there.
 */
using System;
using Sage.AOF;
using Sage.Windows.Forms.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    [System.CLSCompliant(false)]
    public class BBSetupWizard : IWizard, IRequireWorkingSet
    {
        public BBSetupWizard()
        {
        }

        private WorkingSet _wSet = null;
        private BBWizardHost _wizHost = null;
        private bool _bPreviewMode = false;
        private string _sWizID = string.Empty;

        #region IWizard members

        public event WizardEvent Close;
        public event WizardEvent Finish;

        /// <summary>
        /// Returns true before any host exists; after that the host decides.
        /// </summary>
        public bool CanClose()
        {
            return _wizHost == null ? true : _wizHost.CanClose();
        }

        /// <summary>
        /// Does nothing if HostControl was never read.
        /// </summary>
        public void OnContentWindowClose()
        {
            if (_wizHost != null)
                _wizHost.OnContentWindowClose();
        }

        /// <summary>
        /// No preconditions are checked, so the wizard can always start.
        /// </summary>
        public bool CheckPreconditions()
        {
            return true;
        }

        public System.Windows.Forms.Control HostControl
        {
            get
            {
                // The host is built once, so later reads return the same instance and the event
                // handlers are attached only once.
                if (_wizHost == null)
                {
                    _wizHost = new BBWizardHost();

                    _wizHost.workingSet.AddValue("AppShell", _wSet.GetValue("AppShell"));
                    // PreviewMode and WizardID are captured at creation, so changes made afterward
                    // do not reach the host's working set.
                    _wizHost.workingSet.AddValue("PreviewMode", PreviewMode);
                    _wizHost.workingSet.AddValue("WizTaskID", WizardID);
                    _wizHost.workingSet.AddValue("ChecklistTaskLauncher", _wSet.GetValue("ChecklistTaskLauncher"));
                    _wizHost.workingSet.AddValue("AccountingConnection", _wSet.GetValue("AccountingConnection"));

                    _wizHost.Finish += new BBWizardHostEventHandler(OnFinish_WizardHost);
                    _wizHost.Close += new BBWizardHostEventHandler(OnClose_WizardHost);
                }
                return _wizHost;
            }
        }

        public bool HasPreviewMode
        {
            get { return true; }
        }

        public bool PreviewMode
        {
            get { return _bPreviewMode; }
            set { _bPreviewMode = value; }
        }

        public string WizardID
        {
            get { return _sWizID; }
            set { _sWizID = value; }
        }

        #endregion

        #region IRequireWorkingSet Members

        public WorkingSet WorkingSet
        {
            get { return _wSet; }
            set { _wSet = value; }
        }

        #endregion

        #region WizardHost event handlers

        /// <summary>
        /// Turns the host's single-argument event into a WizardEvent with WizardID; nothing is
        /// raised if there are no subscribers.
        /// </summary>
        private void OnFinish_WizardHost(object sender)
        {
            if (Finish != null)
                Finish(sender, new WizardEventArgs(WizardID));
        }

        private void OnClose_WizardHost(object sender)
        {
            if (Close != null)
                Close(sender, new WizardEventArgs(WizardID));
        }

        #endregion

    }
}
