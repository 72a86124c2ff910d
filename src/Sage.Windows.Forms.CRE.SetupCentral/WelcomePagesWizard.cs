using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Business.CRE;
using Sage.Data.CRE;
using Sage.Windows.Forms.Controls.WizardComponent;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// The pages of a data folder's first run: welcome, the configuration warnings (only when there are
	/// any), how to use the wizard and the industry, then the steps without a page that set up the data
	/// folder, up to the page that hands over to the hub. Reaching that page raises WelcomePagesCompleted;
	/// Finish Later (or Cancel) raises FinishLater and leaves the first run to be done again.
	/// </summary>
	public class WelcomePagesWizard : UserControl
	{
		/// <summary>
		/// The elements in the order they run. The industry is chosen before the steps that apply it, and
		/// the company settings are forced once, before the steps that write the data folder.
		/// </summary>
		private static readonly Type[] _elements =
		{
			typeof(WelcomePage), typeof(ConfigurationCheckPage), typeof(WizardInstructionsPage), typeof(IndustrySelectionPage),
			typeof(EnforceRequiredConfigurationElement), typeof(EstablishGLAccountFormatElement), typeof(EstablishCustomDescriptionsElement),
			typeof(EstablishCustomListsElement), typeof(EstablishInterfaceSettingsElement), typeof(EstablishDefaultSettingsElement),
			typeof(HubRedirectorPage)
		};

		private readonly WizardConfigurationComponent _wizard = new WizardConfigurationComponent();
		private SetupCentralResources _resources = new SetupCentralResources();

		public event EventHandler WelcomePagesCompleted;

		public event EventHandler FinishLater;

		/// <summary>
		/// Builds the wizard over the frame's working set, which holds the accounting connection.
		/// </summary>
		public WelcomePagesWizard(WorkingSet workingSet)
		{
			bool warnings = CheckConfiguration(workingSet);
			workingSet.SetValue(WelcomePagesConstants.WizardComponent, _wizard);
			_wizard.WorkingSet = workingSet;
			_wizard.Dock = DockStyle.Fill;
			_wizard.ApplicationTitle = _resources.GetText("//WelcomePages/Title");
			foreach (Type element in _elements)
			{
				if (element != typeof(ConfigurationCheckPage) || warnings)
				{
					WizardElementProperties properties = new WizardElementProperties();
					properties.AssemblyName = element.Assembly.GetName().Name + ".dll";
					properties.ElementFullClassName = element.FullName;
					_wizard.ElementPropertyCollection.Add(properties);
				}
			}
			_wizard.SetCustomTokenReplacer(new FormattingService(SharedStaticHelpers.GetAccountingConnection(workingSet)));

			Button finishLater = new Button();
			finishLater.Text = _resources.GetText("//WelcomePages/FinishLater");
			finishLater.AutoSize = true;
			finishLater.Click += delegate { Raise(FinishLater); };
			_wizard.ButtonBar.Controls.Add(finishLater);
			_wizard.Cancel += delegate { Raise(FinishLater); };
			_wizard.PageChanged += new EventHandler(Wizard_PageChanged);
			Controls.Add(_wizard);
			_wizard.InitializeElements();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _resources != null)
			{
				_resources.Dispose();
				_resources = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The hub redirector is the end of the first run. The pages hide themselves first, because the
		/// frame hides only its active control, which can be a control inside them (the button clicked).
		/// </summary>
		private void Wizard_PageChanged(object sender, EventArgs e)
		{
			if (_wizard.CurrentElement is HubRedirectorPage)
			{
				Hide();
				Raise(WelcomePagesCompleted);
			}
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fills the working-set keys of the configuration check page with the company settings the first
		/// run forces (see EnforceRequiredConfigurationElement); true when there is any.
		/// </summary>
		private bool CheckConfiguration(WorkingSet workingSet)
		{
			AccountingConnectionInfo connection = SharedStaticHelpers.GetAccountingConnection(workingSet);
			ICompanyInfo company = new CompanyInfoServices(connection).GetCompanyInfo();
			StringCollection keys = new StringCollection();
			Hashtable warnings = new Hashtable();
			if (company.AccountingMethod == AccountingMethodEnum.Cash)
			{
				AddWarning(keys, warnings, "AccountingMethod");
			}
			if (company.BatchTotal)
			{
				AddWarning(keys, warnings, "BatchTotal");
			}
			if (ConfigurationCheckUtilities.AppIsInstalled("PR") && (ConfigurationCheckUtilities.FileIsNamed("PRS") || ConfigurationCheckUtilities.FileIsNamed("PRM")))
			{
				AddWarning(keys, warnings, "PayrollFiles");
			}
			workingSet.SetValue(WelcomePagesConstants.ConfigurationCheckSortedWarningKeys, keys);
			workingSet.SetValue(WelcomePagesConstants.ConfigurationCheckWarnings, warnings);
			workingSet.SetValue(WelcomePagesConstants.ConfigurationCheckWarningErrorText, string.Format(_resources.GetText("//ConfigurationCheck/WarningText"), keys.Count));
			workingSet.SetValue(WelcomePagesConstants.ConfigurationCheckInstructions, _resources.GetText("//ConfigurationCheck/Instructions"));
			return keys.Count > 0;
		}

		private void AddWarning(StringCollection keys, Hashtable warnings, string name)
		{
			string title = _resources.GetText("//ConfigurationCheck/Warnings/" + name + "/Title");
			keys.Add(title);
			warnings[title] = _resources.GetText("//ConfigurationCheck/Warnings/" + name + "/Text");
		}
	}
}
