namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Working set keys used in the project Sage.Windows.Forms.CRE.SetupCentral
	/// </summary>
    public sealed class SharedWorkingSetKeys
    {
        /// <summary>
        /// The current IAppShell instance in use.
        /// </summary>
        public const string AppShellKey = "AppShell";

        /// <summary>
        /// The object who launches tasks from checklists.
        /// </summary>
        public const string ChecklistTaskLauncher = "ChecklistTaskLauncher";

        /// <summary>
        /// Holds the AccountingConnectionInfo read by GetAccountingConnection.
        /// </summary>
        public const string AccountingConnectionKey = "AccountingConnection";
    }
}
