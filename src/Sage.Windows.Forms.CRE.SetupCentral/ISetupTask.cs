using Sage.AOF;
using Sage.Windows.Forms.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    /// <summary>
    /// A single step that Setup Central can invoke, identified by TaskID.
    /// </summary>
    public interface ISetupTask
    {
        /// <summary>
        /// Gets/sets the Task ID...
        /// </summary>
        string TaskID
        {
            get;
            set;
        }

        /// <summary>
        /// Invokes this task...
        /// </summary>
        /// <returns></returns>
        bool Invoke();

        /// <summary>
        /// If a particular task implements a precondition check this should be implemented...
        /// </summary>
        /// <returns></returns>
        bool CheckPreconditions();
   }
}
