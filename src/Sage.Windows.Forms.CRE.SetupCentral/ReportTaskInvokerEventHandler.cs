/*
 * Delegate that hands back a working set and task XML.
 */
using Sage.AOF;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    public delegate void ReportTaskInvokerEventHandler(out WorkingSet wSet, out string sTaskXml);
}
