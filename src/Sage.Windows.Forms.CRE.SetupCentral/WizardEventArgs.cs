namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Custom event arguments for the events exposed by the IWizard interface.
	/// </summary>
	/// <remarks>
	/// When a wizard launched from Setup Central fires one of its interface events, sometimes
	/// the frame needs to know more about which wizard fired the event. This argument class
	/// lets the wizard indicate which task ID fired the wizard event.
	/// </remarks>
	public sealed class WizardEventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// 
		/// <param name="wizardID">A unique identifier for the wizard firing the event. This is typically
		/// the same ID associated with the task that described the wizard.</param>
		public WizardEventArgs(string wizardID)
		{
			// The ID is stored as given, with no check, so null or an empty ID reaches the frame
			// handlers unchanged.
			_wizardID = wizardID;
		}

		/// <summary>
		/// A unique identifier for the wizard firing the event. This is typically
		/// the same ID associated with the task that described the wizard.
		/// </summary>
		public string WizardID
		{
			// The frame uses this value as the key for removing the wizard's control and for
			// refreshing its task on the hub.
			get {return _wizardID;}
		}

		private string _wizardID;
	}
}
