/*
 * Delegate that hands back a working set, provider file and task ID.
 */
using Sage.AOF;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    public delegate void TaskInvokerEventHandler(out WorkingSet wSet, out string sProviderFile, out string sTaskID);
}
