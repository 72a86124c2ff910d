namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
    /// This class contains constants used by the welcome pages
	/// </summary>
	internal class WelcomePagesConstants
	{
        // Wizard Component constants
        internal const string WizardComponent = "WizardComponent";

        // Warnings Page constants
        internal const string ConfigurationCheckPageProperties = "ConfigurationCheckPageProperties";
        /// <summary>
        /// Working set keys for the configuration check page. They must match the strings the page
        /// reads, because values are looked up by key.
        /// </summary>
        internal const string ConfigurationCheck_CanContinue = "ConfigurationCheck_CanContinue";
        internal const string ConfigurationCheckInstructions = "ConfigurationCheckInstructions";
        internal const string ConfigurationCheckWarningErrorText = "ConfigurationCheckWarningErrorText";
        internal const string ConfigurationCheckWarnings = "ConfigurationCheckWarnings";
        internal const string ConfigurationCheckSortedWarningKeys = "ConfigurationCheckSortedWarningKeys";

        /// <summary>
		/// Constructor.
		/// </summary>
		private WelcomePagesConstants()
		{
		}
	}
}
