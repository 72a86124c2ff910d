/*
 * Declares a void callback type that receives only the raising object, with no event-args
 * parameter.
 */
namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
	public delegate void BBWizardHostEventHandler(object sender);
}
