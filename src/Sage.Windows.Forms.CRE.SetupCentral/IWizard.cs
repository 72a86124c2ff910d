#region Namespaces
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
//
//The namespaces included in our code
// 
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
using System.Windows.Forms;
#endregion

namespace Sage.Windows.Forms.CRE.SetupCentral {
    public interface IWizard
    {
        /// <summary>
        /// This is a getter/setter for the GUID for a particular IWizard...
        /// </summary>
        string WizardID
        {
            get;
            set;
        }


        /// <summary>
        /// Returns the control host for the client form...
        /// </summary>
        Control HostControl
        {
            // The control that the client form hosts to display the wizard.
            get;
        }

        // methods for previewing wizard as an Steps element of Setup Central

        /// <summary>
        /// Determines wether or not the Wizard has a Preview mode. Does not mean that
        /// the wizard is currently in Preview mode.
        /// 
        /// The implementing Wizard must set this variable if it has a preview mode
        /// </summary>
        bool HasPreviewMode
        {
            get;
        }

        /// <summary>
        /// Determines wether or not the Wizard is currently in Preview mode.
        /// 
        /// The implementing Wizard needs to check this variable in all methods that
        /// may or may not change the state of the Wizard - like SaveState() or Finish().
        /// </summary>
        bool PreviewMode
        {
            // When true, anything that would change state, such as SaveState or Finish, must be
            // skipped. Setting this is only meaningful when HasPreviewMode is true.
            get;
            set;
        }

        /// <summary>
        /// Called by the client-side framework in order to determine if a wizard is able
        /// to exectue it's business logic by determining if the pre-conditions have been met
        /// for the Wizard.
        /// 
        /// The client-side framework should call IWizard::CheckPreconditions() prior
        /// to running the implementing wizard.
        /// </summary>
        /// <returns>Returns a boolean indicating whether the CRE Wizard has passed pre-condition
        /// checking.  True indicates successful pre-condition checking, False means the wizard 
        /// has failed.</returns>
        bool CheckPreconditions();

        /// <summary>
        /// Called by the client-side framework in order to determine if the Wizard can
        /// properly shutdown.
        /// 
        /// Called before the framework calls the OnContentWindowClose() method.
        /// </summary>
        /// <returns></returns>
        bool CanClose();

        /// <summary>
        /// Called by the client-side framework once all interaction with the
        /// content window has ended.
        /// 
        /// Must be called on the UI thread.
        /// </summary>
        void OnContentWindowClose();

        /// <summary>
        /// This event is thrown by the Wizard implementation when the run has completed
        /// that the Wizard framework should also be closed.  
        /// </summary>
        event WizardEvent Finish;

        /// <summary>
        /// This event is thrown by the Wizard implementation when the user has tried to close
        /// the Wizard form so that control can return back to the WizardAction.
        /// </summary>
        event WizardEvent Close;
    }
}
