using System;
using System.IO;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Configuration;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.BegBal.SetupWizard.WizardPages;
using Sage.Windows.Forms.CRE.SetupCentral;
using Sage.Windows.Forms.CRE.SetupCentral.WizardPages;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    /// <summary>
    /// The control of the beginning-balance wizard: when first shown it adds to its working set what the
    /// pages read, runs the pages in the wizard engine, and raises Finish (the beginning-balance settings
    /// undone) or Close.
    /// </summary>
    public class BBWizardHost : UserControl
    {
        /// <summary>
        /// The wizard's texts and overview, in GlobalUtilities.TextServicesPath; the report tasks it
        /// launches, in CRE\BegBal of the shared configuration.
        /// </summary>
        public const string TEXTFILE = "BegBalWizard.xml";
        public const string OVERVIEWFILE = "BegBalOverview.htm";
        public const string REPORTTASKSFILE = "ReportTasks.xml";

        /// <summary>The pages and steps, in the order they run.</summary>
        private static readonly Type[] ELEMENTS =
        {
            typeof(SetupSubWizardOverviewPage),
            typeof(SetupSubWizardDefaultSettingsPage),
            typeof(BBInterfaceSettings),
            typeof(PayrollTimeWorkedPage),
            typeof(PRSilentPostCheckElement),
            typeof(APYTDPaidTotalsSimplePage),
            typeof(SetupSubWizardCompletionPage)
        };

        /// <summary>Filled by BBSetupWizard (AppShell, PreviewMode, WizTaskID, ChecklistTaskLauncher, AccountingConnection) and handed to every page.</summary>
        public WorkingSet workingSet = new WorkingSet();

        private readonly WizardConfigurationComponent _wizard = new WizardConfigurationComponent();
        private bool _bEnded;

        public event BBWizardHostEventHandler Finish;
        public event BBWizardHostEventHandler Close;

        public BBWizardHost()
        {
            _wizard.Dock = DockStyle.Fill;
            _wizard.Finish += new EventHandler(OnFinish_Wizard);
            _wizard.Cancel += new EventHandler(OnCancel_Wizard);
        }

        /// <summary>The pages save and unlock when the window closes, so nothing keeps it open.</summary>
        public bool CanClose()
        {
            return true;
        }

        /// <summary>Lets the current page save and unlock, unless the wizard has already ended.</summary>
        public void OnContentWindowClose()
        {
            if (!_bEnded)
            {
                _bEnded = true;
                _wizard.DeactivateCurrent(ElementDeactivationDirection.Cancel);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Controls.Contains(_wizard))
            {
                InitializeWizard();
                // Shown only now, so its first page comes up with every text set.
                Controls.Add(_wizard);
            }
        }

        private void InitializeWizard()
        {
            TextService text = new TextService(GlobalUtilities.TextServicesPath + TEXTFILE);
            workingSet.AddValue("TextService", text);
            workingSet.AddValue("ConfigurationService", new ConfigurationService());
            workingSet.AddValue("ServiceProxy", new ServiceProxy(SharedStaticHelpers.GetAccountingConnection(workingSet), text.GetText("//Title")));
            workingSet.AddValue("ReportTasksXmlFile", Path.Combine(LibraryManager.SharedConfigLocation, "CRE", "BegBal", REPORTTASKSFILE));
            workingSet.AddValue("PredetrminedSettingsApplicationAbbr", workingSet.GetValue("WizTaskID"));

            _wizard.WorkingSet = workingSet;
            _wizard.ApplicationTitle = text.GetText("//Title");
            foreach (Type element in ELEMENTS)
            {
                WizardElementProperties properties = new WizardElementProperties();
                properties.AssemblyName = element.Assembly.GetName().Name + ".dll";
                properties.ElementFullClassName = element.FullName;
                _wizard.ElementPropertyCollection.Add(properties);
            }
            _wizard.InitializeElements();

            foreach (IElement element in _wizard.Elements)
            {
                if (element is SetupSubWizardOverviewPage)
                {
                    SetupSubWizardOverviewPage overview = (SetupSubWizardOverviewPage)element;
                    overview.SetOverviewTextFile(OVERVIEWFILE);
                    overview.Description = text.GetText("//OverviewPage/PageDescription");
                    overview.TipControl.InfoTipTitle = text.GetText("//OverviewPage/TipTitle");
                    overview.TipControl.StaticTextSource = text.GetText("//OverviewPage/Tip");
                }
                else if (element is SetupSubWizardDefaultSettingsPage)
                {
                    element.Description = text.GetText("//DefaultSettingsPage/PageDescription");
                }
                else if (element is APYTDPaidTotalsSimplePage)
                {
                    // The page sets the same title on its first arrival; the navigator lists it before.
                    element.Description = text.GetText("//APPages//YTDPaidTotalsSimplePage//PageDescription");
                }
                else if (element is SetupSubWizardCompletionPage)
                {
                    SetupSubWizardCompletionPage completion = (SetupSubWizardCompletionPage)element;
                    completion.SubWizardApplication = text.GetText("//CompletionPage/Application");
                    completion.CompletionText = text.GetText("//CompletionPage/CompletionText");
                    completion.IncompletionText = text.GetText("//CompletionPage/IncompletionText");
                    completion.TipControl.InfoTipTitle = text.GetText("//CompletionPage/TipTitle");
                    completion.TipControl.StaticTextSource = text.GetText("//CompletionPage/Tip");
                    // A preview changes nothing, so its run does not complete the set-up.
                    completion.SetupComplete = !(bool)workingSet.GetValue("PreviewMode");
                }
            }
        }

        /// <summary>
        /// The engine has let the current page save and unlock. A real run then puts back the interface
        /// settings that were in force before beginning balances and leaves beginning-balance mode; a
        /// preview only closes, since Finish marks the task complete.
        /// </summary>
        private void OnFinish_Wizard(object sender, EventArgs e)
        {
            _bEnded = true;
            if ((bool)workingSet.GetValue("PreviewMode"))
            {
                OnCancel_Wizard(sender, e);
                return;
            }
            new InterfaceSettingsCache(SharedStaticHelpers.GetAccountingConnection(workingSet)).RestoreOriginalInterfaceSettings();
            BBStaticFunctions.SetBeginningBalancesMode(workingSet, false);
            if (Finish != null)
            {
                Finish(this);
            }
        }

        private void OnCancel_Wizard(object sender, EventArgs e)
        {
            _bEnded = true;
            if (Close != null)
            {
                Close(this);
            }
        }
    }
}
