/*
 * Holds five fixed string keys, each returned by a get-only static property; every read returns
 * the same literal.
 */
using Sage.Messaging;
using Sage.Messaging.Payloads;
using Sage.Data.CRE.ProblemDetectionNotification;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
    public class WorkflowCentersConstants
    {
        public static string PJJobExists_ReturnParam
        {
            get { return "PJJobExists"; }
        }
        public static string CurrentMonthData_PRReturnParam
        {
            get { return "PRCurrentMonth"; }
        }
        public static string CurrentMonthData_JCReturnParam
        {
            get { return "JCCurrentMonth"; }
        }
        public static string CurrentMonthData_CNReturnParam
        {
            get { return "CNCurrentMonth"; }
        }
        public static string CurrentMonthData_GLReturnParam
        {
            get { return "GLCurrentMonth"; }
        }

    }
  
}
