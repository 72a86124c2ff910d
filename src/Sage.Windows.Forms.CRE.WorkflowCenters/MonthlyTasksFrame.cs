/*
 * The content window builds a new MonthlyTasksFrame tied to its app shell. The frame takes its
 * window title from the page text resources and reuses it as the wizard's application title. It
 * then registers MonthlyTasksPage, by assembly file name and full class name, as the wizard
 * element, sets FormattingService as the custom token replacer, and initialises the wizard
 * elements.
 */
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for MonthlyTasksContentWindow.
	/// </summary>
	public class MonthlyTasksContentWindow : FormContentWindow
	{
		public MonthlyTasksContentWindow()
		{   
		}

		protected override System.Windows.Forms.Form CreateContentWindow()
		{
            return new MonthlyTasksFrame(this.AppShell);
		}
	}


	/// <summary>
	/// Summary description for MonthlyTasksFrame.
	/// </summary>
	public class MonthlyTasksFrame : WorkflowCentersFrame
	{
		private System.ComponentModel.IContainer components;
        private const string PAGE_TAG = "//MonthlyTasksPage";
        private const string TITLE_TAG = "//Title";

		public MonthlyTasksFrame(IAppShell appShell) : base(appShell)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			WorkflowCentersResources resource = new WorkflowCentersResources();

            // The two tags join to "//MonthlyTasksPage//Title", the key looked up in the text
            // service.
            this.Text = resource.TextService.GetText(PAGE_TAG + TITLE_TAG);
            
            Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties element = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            WizardConfigurationComponent.ApplicationTitle = this.Text;
            // The page is found by these two strings, so renaming the assembly or the page class
            // means changing them here too.
            element.AssemblyName = "Sage.Windows.Forms.CRE.WorkflowCenters.dll";
            element.ElementFullClassName = "Sage.Windows.Forms.CRE.WorkflowCenters.MonthlyTasksPage";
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
