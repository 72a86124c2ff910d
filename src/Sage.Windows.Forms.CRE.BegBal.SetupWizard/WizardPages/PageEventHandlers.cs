/*
 * Declares two void callback types with no sender: one passes a single bool flag, the other passes
 * nothing.
 */
namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard.WizardPages
{
	public delegate void OnReconciledOldSystemEventHandler(bool bReconciled);

	public delegate void UpdateElementStatusEventHandler();
}
