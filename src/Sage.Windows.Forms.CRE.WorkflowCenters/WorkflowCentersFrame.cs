using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// The frame of a workflow center: a wizard component filling the window shows the center's single
	/// page, which finds the AppShell in its working set under "AppShell".
	/// </summary>
	public class WorkflowCentersFrame : System.Windows.Forms.Form
	{
		private const string APP_SHELL_KEY = "AppShell";

		private System.ComponentModel.Container components = null;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent _wizardConfigurationComponent;
		private IAppShell _appShell;

		public WorkflowCentersFrame(IAppShell appShell)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_appShell = appShell;
			// Set before the derived frame initializes its page, which reads it in its constructor.
			_wizardConfigurationComponent.WorkingSet.SetValue(APP_SHELL_KEY, _appShell);
		}

		/// <summary>
		/// The wizard component the derived frames configure with their page.
		/// </summary>
		protected Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent WizardConfigurationComponent
		{
			get{return _wizardConfigurationComponent;}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._wizardConfigurationComponent = new Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent();
			this.SuspendLayout();
			// 
			// _wizardConfigurationComponent
			// 
			this._wizardConfigurationComponent.BackColor = System.Drawing.Color.White;
			this._wizardConfigurationComponent.Dock = System.Windows.Forms.DockStyle.Fill;
			this._wizardConfigurationComponent.Name = "_wizardConfigurationComponent";
			// 
			// WorkflowCentersFrame
			// 
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.Add(this._wizardConfigurationComponent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WorkflowCentersFrame";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
