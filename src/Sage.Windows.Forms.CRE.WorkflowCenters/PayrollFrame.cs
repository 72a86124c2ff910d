/*
 * The content window builds a new PayrollFrame tied to its app shell. The frame takes its window
 * title from the page text resources and reuses it as the wizard's application title. It then
 * registers PayrollPage, by assembly file name and full class name, as the wizard element, sets
 * FormattingService as the custom token replacer, and initialises the wizard elements.
 */
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for PayrollContentWindow.
	/// </summary>
	public class PayrollContentWindow : FormContentWindow
	{
		public PayrollContentWindow()
		{   
		}

		protected override System.Windows.Forms.Form CreateContentWindow()
		{
            return new PayrollFrame(this.AppShell);
		}
	}


	/// <summary>
	/// Summary description for PayrollFrame.
	/// </summary>
	public class PayrollFrame : WorkflowCentersFrame
	{
		private System.ComponentModel.IContainer components;
        private const string PAGE_TAG = "//PayrollPage";
        private const string TITLE_TAG = "//Title";

		public PayrollFrame(IAppShell appShell) : base(appShell)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			WorkflowCentersResources resource = new WorkflowCentersResources();

            // The two tags join to "//PayrollPage//Title", the key looked up in the text service.
            this.Text = resource.TextService.GetText(PAGE_TAG + TITLE_TAG);
            
            Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties element = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            WizardConfigurationComponent.ApplicationTitle = this.Text;
            // The page is found by these two strings, so renaming the assembly or the page class
            // means changing them here too.
            element.AssemblyName = "Sage.Windows.Forms.CRE.WorkflowCenters.dll";
            element.ElementFullClassName = "Sage.Windows.Forms.CRE.WorkflowCenters.PayrollPage";
            WizardConfigurationComponent.ElementPropertyCollection.Add(element);
            // The token replacer is set before InitializeElements, so it is already in place when
            // the elements are initialised.
            WizardConfigurationComponent.SetCustomTokenReplacer(new Sage.Business.CRE.FormattingService());
            WizardConfigurationComponent.InitializeElements();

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
