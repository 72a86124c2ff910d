/*
 * Handler for a task click, with sender and click arguments.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
    public delegate void TaskClickedEvent(object sender, SetupCentralTaskClickedEventArgs args);
}
