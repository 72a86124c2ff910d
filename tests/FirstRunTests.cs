/*
 * Drives the first-run welcome wizard on a temporary data folder that SetUp seeds with
 * application, named-file and interface-setting tables. Each test opens the window through a
 * TestShell and clicks the wizard's buttons by their text, pumping messages after every click. It
 * then checks the pages visited, the stored tables and override file, the saved setup state, or
 * what the window shows when it is opened again. TearDown disposes every open form, puts back the
 * SharedConfigLocation variable that one test overrides, and deletes the folder tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Configuration;
using Sage.Data.CRE;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.SetupCentral;
using static Tests.UiTestSupport;

namespace Tests
{
	/// <summary>
	/// The first run of a fresh data folder, as the shell opens Setup Central (SetupCentralContentWindow) on
	/// a data folder with Payables, Contracts, General Ledger, Job Cost and Payroll installed. Runs under Xvfb.
	/// </summary>
	[TestFixture]
	public class FirstRunTests
	{
		/// <summary>
		/// Parent of the data folder and, in one test, of a copied config folder, so deleting it
		/// removes both.
		/// </summary>
		private string _root;
		private string _dataFolder;
		private string _sharedConfigLocation;

		[SetUp]
		public void SetUp()
		{
			_root = Path.Combine(Path.GetTempPath(), "FirstRunTests" + Guid.NewGuid().ToString("N"));
			_dataFolder = Path.Combine(_root, "Data");
			Directory.CreateDirectory(_dataFolder);
			// Kept so TearDown can restore it. If it was unset this is null, and setting null
			// removes the variable again.
			_sharedConfigLocation = Environment.GetEnvironmentVariable("SharedConfigLocation");
			// The tests rely on ConfigurationService and DataFolder instances created later
			// working on this folder.
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_dataFolder));
			// In SetUp, PRS and PRM are both enabled and the EQ-to-JC interface is active; the
			// hidden-steps test expects PRS and that interface to end up disabled.
			Save(_dataFolder, "CRE_APPLICATION", new object[] { "AP", "" }, new object[] { "CN", "" }, new object[] { "GL", "" }, new object[] { "JC", "" }, new object[] { "PR", "" });
			Save(_dataFolder, "CRE_NAMED_FILE", new object[] { "PRS", "Payroll settings", true }, new object[] { "PRM", "", true });
			Save(_dataFolder, "CRE_INTERFACE_SETTING", new object[] { "EQ", "JC", true, true, "Auto" });
		}

		[TearDown]
		public void TearDown()
		{
			// Also catches forms left open by a failed assertion, so the next test starts with
			// none.
			OpenForms().ForEach(f => f.Dispose());
			Environment.SetEnvironmentVariable("SharedConfigLocation", _sharedConfigLocation);
			Directory.Delete(_root, true);
		}

		[Test]
		public void PagesGoInOrderWithBackAndNextStoreTheIndustryAndHandOverToTheHubForGood()
		{
			Form form = Open();
			WizardConfigurationComponent wizard = Find<WizardConfigurationComponent>(form);
			// The list starts with the page shown on opening, and PageChanged appends every later
			// page, Back included.
			List<string> pages = new List<string> { wizard.CurrentElement.GetType().Name };
			wizard.PageChanged += delegate { pages.Add(wizard.CurrentElement.GetType().Name); };
			Click(wizard, "Next >");
			// The warnings are read top to bottom as laid out on the check page.
			CollectionAssert.AreEqual(new[] { "Accounting method", "Batch totals", "Payroll files" }, Titles(wizard.CurrentElement as Control));
			Click(wizard, "Next >");
			Click(wizard, "< Back");
			Click(wizard, "Next >");
			Click(wizard, "Next >");
			List<RadioButton> industries = ByTop<RadioButton>((Control)wizard.CurrentElement);
			// The second option from the top; the assertion below expects it to be stored as
			// RESIDENTIAL.
			industries[1].Checked = true;
			Click(wizard, "Next >");

			CollectionAssert.AreEqual(new[] { "WelcomePage", "ConfigurationCheckPage", "WizardInstructionsPage", "ConfigurationCheckPage", "WizardInstructionsPage", "IndustrySelectionPage", "HubRedirectorPage" }, pages);
			Assert.AreEqual("RESIDENTIAL", new ConfigurationService().Industry.SelectedIndustry);
			Assert.IsFalse(Find<WelcomePagesWizard>(form).Visible);
			Assert.IsTrue(Find<SetupCentralHub>(form).Visible);
			// Once the redirector page has run, the state is NotFirstRun. Reopening therefore
			// builds no welcome wizard and goes straight to the hub.
			Assert.AreEqual(SetupState.NotFirstRun, new ConfigurationService().SetupCentralState);
			form.Dispose();
			form = Open();
			Assert.IsNull(Find<WelcomePagesWizard>(form));
			Assert.IsTrue(Find<SetupCentralHub>(form).Visible);
		}

		[Test]
		public void HiddenStepsSetUpTheDataFolderAndLeaveEditedListsAlone()
		{
			// A list the user has already edited (field code 62). It has to survive unchanged
			// while the field-60 defaults are added.
			Save(_dataFolder, "CUSTOM_LIST", new object[] { 62, 1, "Other" }, new object[] { 62, 2, "Warranty" });
			WizardConfigurationComponent wizard = Find<WizardConfigurationComponent>(Open());
			// At most five clicks; the loop stops early once the wizard is hidden after handing
			// over to the hub.
			for (int i = 0; i < 5 && wizard.Visible; i++)
			{
				Click(wizard, "Next >");
			}

			DataRow company = DataFolder.LoadTable(_dataFolder, "CRE_COMPANY").Rows[0];
			Assert.AreEqual(false, company["BATCH_TOTAL"]);
			Assert.AreEqual("Accrual", company["ACCOUNTING_METHOD"]);
			CollectionAssert.AreEquivalent(new[] { "1:0:GL account", "1:1:Base account", "1:2:Suffix", "303:0:Prime contract" }, Rows("CUSTOM_FIELD_SECTION", "FieldCode", "Section", "Description"));
			CollectionAssert.AreEquivalent(new[] { "62:1:Other", "62:2:Warranty", "60:1:Residential", "60:2:Commercial", "60:3:Remodel", "60:4:Service" }, Rows("CUSTOM_LIST", "FieldCode", "Id", "Description"));
			CollectionAssert.AreEquivalent(new[] { "EQ:JC:False:Auto", "AP:GL:True:Auto", "PR:GL:True:Manual", "PR:JC:True:Auto" }, Rows("CRE_INTERFACE_SETTING", "SRCAPPL", "DSTAPPL", "ACTIVE", "POSTING_SETTING"));
			CollectionAssert.AreEquivalent(new[] { "PRS:False", "PRM:True" }, Rows("CRE_NAMED_FILE", "ABBREVIATION", "ENABLED"));
			XmlDocument overrides = new XmlDocument();
			overrides.Load(Path.Combine(_dataFolder, "config", "DefDbOverrides.xml"));
			// Ids gives "parent element name:ID", for example a DefaultSetting with ID BatchTotals
			// inside a GL element gives "GL:BatchTotals".
			CollectionAssert.AreEquivalent(new[] { "GL:ClosePriorPeriods", "GL:AccrualBasis", "GL:BatchTotals", "CM:MonthlyTasks" }, Ids(overrides.SelectNodes("//DefaultSetting")));
		}

		[Test]
		public void FinishLaterClosesWithoutMarkingTheFirstRunDone()
		{
			Form form = Open();
			WizardConfigurationComponent wizard = Find<WizardConfigurationComponent>(form);
			Click(wizard, "Next >");

			// Finish Later disposes the window but leaves the state as FirstRun, so the next open
			// starts again at the welcome page.
			Click(wizard, "Finish Later");

			Assert.IsTrue(form.IsDisposed);
			Assert.AreEqual(SetupState.FirstRun, new ConfigurationService().SetupCentralState);
			Assert.IsInstanceOf<WelcomePage>(Find<WizardConfigurationComponent>(Open()).CurrentElement);
		}

		[Test]
		public void CompanyNeedingNoChangesSkipsTheConfigurationCheck()
		{
			// With this company row and a PRS row with an empty description, the check page has
			// nothing to report, so the first Next lands on the instructions page.
			Save(_dataFolder, "CRE_COMPANY", new object[] { "Builder", false, "Accrual" });
			Save(_dataFolder, "CRE_NAMED_FILE", new object[] { "PRS", "", true });
			WizardConfigurationComponent wizard = Find<WizardConfigurationComponent>(Open());

			Click(wizard, "Next >");

			Assert.IsInstanceOf<WizardInstructionsPage>(wizard.CurrentElement);
		}

		[Test]
		public void IndustriesAreListedByNameAndTheFirstIsChosen()
		{
			string config = Path.Combine(_root, "config");
			Copy(LibraryManager.SharedConfigLocation, config);
			// The extra industry file is named to sort last by file name, yet its industry is
			// expected first, which shows the list is ordered by the Name attribute.
			File.WriteAllText(Path.Combine(config, "CRE", "SetupCentral", "Industries", "Zz.xml"), "<IndustryConfiguration Name=\"Apartment builders\" Id=\"APT\" />");
			Environment.SetEnvironmentVariable("SharedConfigLocation", config);
			WizardConfigurationComponent wizard = Find<WizardConfigurationComponent>(Open());
			// Clicks until the industry page is reached, whatever pages come before it.
			while (!(wizard.CurrentElement is IndustrySelectionPage))
			{
				Click(wizard, "Next >");
			}

			List<RadioButton> industries = ByTop<RadioButton>((Control)wizard.CurrentElement);
			CollectionAssert.AreEqual(new[] { "Apartment builders", "Other", "Residential construction" }, industries.ConvertAll(r => r.Text));
			Assert.IsTrue(industries[0].Checked);
		}

		private Form Open()
		{
			// Showing the form and pumping messages lets its load handlers run before any
			// assertion looks at it.
			Form form = new SetupCentralContentWindow().Open(new TestShell());
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click(WizardConfigurationComponent wizard, string text)
		{
			// Ampersands are ignored when matching the text, so "&Next >" matches "Next >".
			FindButton(wizard.ButtonBar, text).PerformClick();
			Application.DoEvents();
		}

		private static List<string> Titles(Control page)
		{
			return ByTop<ConfigurationCheckWarning>(page).ConvertAll(r => r.Title);
		}

		private List<string> Rows(string table, params string[] columns)
		{
			List<string> rows = new List<string>();
			foreach (DataRow row in DataFolder.LoadTable(_dataFolder, table).Rows)
			{
				// Joins the named columns with ":". For example FieldCode 62, Id 1, Description
				// Other gives "62:1:Other", and booleans render as "True" or "False".
				rows.Add(string.Join(":", Array.ConvertAll(columns, c => row[c].ToString())));
			}
			return rows;
		}

		private static IEnumerable<string> Ids(XmlNodeList settings)
		{
			foreach (XmlElement setting in settings)
			{
				yield return setting.ParentNode.Name + ":" + setting.GetAttribute("ID");
			}
		}
	}
}
