/*
 * Drives the beginning-balance wizard end to end over a fresh temporary data folder seeded with
 * application, interface, vendor and employee tables. Open creates the wizard from the BB task
 * configuration and gives it a working set holding the test shell, a checklist launcher and the
 * folder's connection. Each test then moves through pages and checks the stored tables, the tasks
 * the shell recorded and the Finish or Close names gathered in _ended. Every test assigns _form,
 * because TearDown disposes it before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using Sage.AOF;
using Sage.AOF.Provider;
using Sage.Business.AOF;
using Sage.Business.CRE.SetupCentral;
using Sage.Data.CRE;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.BegBal.SetupWizard;
using Sage.Windows.Forms.CRE.SetupCentral;
using Syncfusion.Windows.Forms.Grid;
using static Tests.UiTestSupport;

namespace Tests
{
	/// <summary>
	/// The beginning-balance wizard made from its task file as the hub makes it, shown in a form (under Xvfb)
	/// over a data folder of its own, with a shell that records the tasks it is asked to run.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class BegBalWizardTests
	{
		/// <summary>
		/// Unique per test; TearDown deletes it with everything the wizard wrote into it.
		/// </summary>
		private string _dataFolder;
		/// <summary>
		/// Records each task it is asked to run in Tasks; Delay holds a run back and Last reads the
		/// latest message of a kind.
		/// </summary>
		private TestShell _shell;
		private Form _form;
		/// <summary>
		/// Gets "Finish BB" or "Close BB" from the wizard's events; cleared in SetUp because the
		/// fixture instance outlives one test.
		/// </summary>
		private readonly List<string> _ended = new List<string>();

		[SetUp]
		public void SetUp()
		{
			// The "N" format gives 32 hex digits without dashes, so concurrent or leftover runs
			// never share a folder.
			_dataFolder = Path.Combine(Path.GetTempPath(), "BegBalWizardTests" + Guid.NewGuid().ToString("N"));
			// Makes the test folder current, so code that asks for the current connection, such as
			// CRESessionFactory.GetCRESession, gets this folder.
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_dataFolder));
			Save(_dataFolder, "CRE_APPLICATION", new object[] { "AP", "Payables" }, new object[] { "GL", "Ledger" }, new object[] { "PR", "Payroll" });
			// One active AP to GL interface, both flags true and "Auto"; the interface test
			// expects true, false, "Manual" during the wizard and this row back after Finish.
			Save(_dataFolder, "CRE_INTERFACE_SETTING", new object[] { "AP", "GL", true, true, "Auto" });
			// Vendors are stored out of order (200, 10, 1000, 35) and only 1000 has the third
			// field true; the vendor tests expect 10, 35, 200, so that vendor is left out and the
			// rest sort by number.
			Save(_dataFolder, "APM_MASTER_VENDOR", new object[] { "200", "Hilltop", false, 0, 0, 0 }, new object[] { "10", "Acme", false, 0, 0, 0 },
				new object[] { "1000", "Various", true, 0, 0, 0 }, new object[] { "35", "Baker", false, 0, 0, 0 });
			// Employees 100 and 25 sort numerically to 25, 100 in the grid, while
			// PRM_EMPLOYEE_STATE stores 100 first.
			Save(_dataFolder, "PRM_MASTER_EMPLOYEE", new object[] { "100", "Jane Carter" }, new object[] { "25", "Luis Ortega" });
			Save(_dataFolder, "PRM_EMPLOYEE_STATE", new object[] { "100", "OR", 0, 0 }, new object[] { "25", "WA", 0, 0 });
			_shell = new TestShell();
			_ended.Clear();
		}

		[TearDown]
		public void TearDown()
		{
			_form.Dispose();
			Directory.Delete(_dataFolder, true);
		}

		[Test]
		public void OpensFromItsTaskWithPagesInOrderAndTheChecklistButton()
		{
			// Walks forward to the last page, then back, so both directions cover all five pages.
			WizardConfigurationComponent wizard = Open(false);
			List<string> pages = new List<string> { wizard.CurrentElement.Description };
			while (wizard.MoveNext())
			{
				pages.Add(wizard.CurrentElement.Description);
			}
			CollectionAssert.AreEqual(new[] { "Overview", "Predetermined settings", "Payroll time worked", "Vendor year-to-date totals", "Beginning balances setup is complete." }, pages);
			while (wizard.MoveBack())
			{
			}
			Assert.AreEqual("Overview", wizard.CurrentElement.Description);

			// The checklist button must hand the shell a task naming ReqInfo/BegBal.htm; the
			// newest recorded task is checked.
			Find<Button>(_form, "btnReqInfo").PerformClick();
			StringAssert.Contains("ReqInfo/BegBal.htm", _shell.Tasks[_shell.Tasks.Count - 1]);
		}

		[Test]
		public void InterfaceStepSwitchesActiveInterfacesAndFinishRestoresThem()
		{
			WizardConfigurationComponent wizard = Open(false);
			// Two moves reach the third page, by which time the interface step has switched AP to
			// GL to manual.
			wizard.MoveNext();
			wizard.MoveNext();

			DataRow ap = DataFolder.LoadTable(_dataFolder, "CRE_INTERFACE_SETTING").Rows[0];
			Assert.AreEqual(new object[] { "AP", "GL", true, false, "Manual" }, ap.ItemArray);
			// A single row shows no PR to GL interface was added, since none was active.
			Assert.AreEqual(1, DataFolder.LoadTable(_dataFolder, "CRE_INTERFACE_SETTING").Rows.Count, "PR to GL is not active, so it stays off");
			Assert.IsTrue(BeginningBalancesMode());

			// Finishing from the last page must restore the saved interface row, leave
			// beginning-balances mode and raise Finish, not Close.
			while (wizard.MoveNext())
			{
			}
			wizard.FinishWizard();
			ap = DataFolder.LoadTable(_dataFolder, "CRE_INTERFACE_SETTING").Rows[0];
			Assert.AreEqual(new object[] { "AP", "GL", true, true, "Auto" }, ap.ItemArray);
			Assert.IsFalse(BeginningBalancesMode());
			CollectionAssert.AreEqual(new[] { "Finish BB" }, _ended);
		}

		[Test]
		public void PayrollTimeWorkedLoadsTheEmployeesStatesAndSavesEditsOnNext()
		{
			WizardConfigurationComponent wizard = Open(false);
			wizard.MoveNext();
			wizard.MoveNext();
			DataGridView grid = Find<DataGridView>((Control)wizard.CurrentElement);
			// Row 0 is employee 25; weeks shows as 0 and hours as 0.0.
			CollectionAssert.AreEqual(new object[] { "25", "Luis Ortega", "WA", 0, 0.0 }, ((DataRowView)grid.Rows[0].DataBoundItem).Row.ItemArray);

			// Row 1 is employee 100, so the edits land in stored row 0: "100", "OR", 13, 512.5.
			grid.Rows[1].Cells["WEEKS_WORKED"].Value = 13;
			grid.Rows[1].Cells["HOURS_WORKED"].Value = 512.5;
			wizard.MoveNext();

			DataRow stored = DataFolder.LoadTable(_dataFolder, "PRM_EMPLOYEE_STATE").Rows[0];
			Assert.AreEqual(new object[] { "100", "OR", 13, 512.5 }, stored.ItemArray);
			// The employee command must run without throwing once the page is left; the message
			// reads "unlocked".
			Assert.DoesNotThrow(() => EntityService.Run(new AccountingConnectionInfo(_dataFolder), "PR_Entity_Commands:PRGetEmployeeStatesAndTaxesForEnteringTimeWorked", null), "unlocked");
		}

		[Test]
		public void SilentCheckPostingRunsItsTaskThroughTheShellAndWaitsForItToEnd()
		{
			// With the shell holding each task 800 ms, the third move taking at least that long
			// shows the wizard waited for the posting task to end.
			_shell.Delay = 800;
			WizardConfigurationComponent wizard = Open(false);
			wizard.MoveNext();
			wizard.MoveNext();

			Stopwatch watch = Stopwatch.StartNew();
			wizard.MoveNext();

			Assert.GreaterOrEqual(watch.ElapsedMilliseconds, 800);
			StringAssert.Contains("ID=\"PRPostBegBalChecks\"", _shell.Tasks[0]);
			StringAssert.Contains("CallContext=\"SuppressSetupWarning\"", _shell.Tasks[0]);
			Assert.AreEqual("Vendor year-to-date totals", wizard.CurrentElement.Description);
		}

		[Test]
		public void VendorTotalsLoadSortedAndWithoutCurrentAptTheYtdAndThe1099TakeThePaidAmount()
		{
			WizardConfigurationComponent wizard = Open(false);
			// Vendor totals page without current.apt: only the paid column is editable, the others
			// are read-only on ControlLight.
			GridDataBoundGrid grid = VendorGrid(wizard);
			CollectionAssert.AreEqual(new[] { "10", "35", "200" }, Column(grid, "VENDOR"));
			CollectionAssert.AreEqual(new[] { "VENDOR", "VNAME", "VYTDPD" }, Columns(grid));
			Assert.IsTrue(grid.Rows[0].Cells["VENDOR"].ReadOnly && grid.Rows[0].Cells["VNAME"].ReadOnly && !grid.Rows[0].Cells["VYTDPD"].ReadOnly);
			Assert.AreEqual(SystemColors.ControlLight, grid.Rows[0].Cells["VNAME"].Style.BackColor);

			// Row 1 is vendor 35; the single 1234.5 entered is expected in VTY1099, VYTDAMT and
			// VYTDPD alike.
			grid.Rows[1].Cells["VYTDPD"].Value = 1234.5;
			wizard.MoveNext();

			DataRow baker = DataFolder.LoadTable(_dataFolder, "APM_MASTER_VENDOR").Select("VENDOR = '35'")[0];
			Assert.AreEqual(new object[] { 1234.5, 1234.5, 1234.5 }, new[] { baker["VTY1099"], baker["VYTDAMT"], baker["VYTDPD"] });
		}

		[Test]
		public void WithCurrentAptEveryTotalIsEnteredAndCancelSavesUnlocksAndCloses()
		{
			// An empty current.apt is enough to bring in all five total columns.
			File.WriteAllText(Path.Combine(_dataFolder, "current.apt"), "");
			WizardConfigurationComponent wizard = Open(false);
			GridDataBoundGrid grid = VendorGrid(wizard);
			CollectionAssert.AreEqual(new[] { "VENDOR", "VNAME", "VTY1099", "VYTDAMT", "VYTDPD" }, Columns(grid));
			Assert.AreEqual("1099 Amt Paid This Yr", grid.Columns["VTY1099"].HeaderText);

			// Row 0 is vendor 10; Cancel must save only the changed VYTDAMT (50.0), leaving the
			// others 0.0, and raise Close.
			grid.Rows[0].Cells["VYTDAMT"].Value = 50.0;
			wizard.CancelWizard();

			DataRow acme = DataFolder.LoadTable(_dataFolder, "APM_MASTER_VENDOR").Select("VENDOR = '10'")[0];
			Assert.AreEqual(new object[] { 0.0, 50.0, 0.0 }, new[] { acme["VTY1099"], acme["VYTDAMT"], acme["VYTDPD"] });
			// Locking vendor 10 afresh succeeds only if Cancel released the wizard's hold.
			Assert.IsNotNull(Lock("10", new AccountingConnectionInfo(_dataFolder)), "unlocked");
			CollectionAssert.AreEqual(new[] { "Close BB" }, _ended);
		}

		[Test]
		public void AVendorInUseElsewhereMakesTheVendorGridReadOnly()
		{
			// Vendor 200 is locked through another connection before the wizard opens, so the
			// whole grid must come up disabled.
			Lock("200", new AccountingConnectionInfo(_dataFolder));
			Assert.IsFalse(VendorGrid(Open(false)).Enabled);
		}

		[Test]
		public void PreviewShowsEveryPageChangesNoDataAndFinishOnlyCloses()
		{
			// Preview must leave the table files byte-for-byte equal, write no interface store,
			// run no task and end with Close even after Finish.
			string before = Snapshot();
			WizardConfigurationComponent wizard = Open(true);
			int pages = 1;
			while (wizard.MoveNext())
			{
				pages++;
			}
			wizard.FinishWizard();

			Assert.AreEqual(5, pages);
			Assert.AreEqual(before, Snapshot());
			Assert.IsFalse(File.Exists(Path.Combine(_dataFolder, "config", "InterfaceSettingsStore.xml")));
			CollectionAssert.IsEmpty(_shell.Tasks);
			CollectionAssert.AreEqual(new[] { "Close BB" }, _ended);
		}

		[Test]
		public void CommonPagePluginButtonsRunTheirTasksThroughTheShell()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("AppShell", _shell);
			// Points the providers at a file in the test folder; reset to null before the asserts
			// so later tests use the default path.
			TaskProviders.ProviderFilePath = Path.Combine(_dataFolder, "Providers.xml");
			File.WriteAllText(TaskProviders.ProviderFilePath, "<Providers><Provider Name='P.acx'><TaskElement><TaskInfo ID='T1'/></TaskElement></Provider></Providers>");
			CommonPagePlugin plugin = new CommonPagePlugin();
			plugin.MainTaskButtonClicked += delegate(out WorkingSet w, out string file, out string id) { w = ws; file = "P.acx"; id = "T1"; };
			plugin.VerificationButton1AsReportTask += delegate(out WorkingSet w, out string xml) { w = ws; xml = "<TaskElement><TaskInfo ID='R1'/></TaskElement>"; };
			plugin.ShowVerificationGroup = plugin.ShowVerifyButton1 = true;
			_form = new Form();
			_form.Controls.Add(plugin);
			_form.Show();

			plugin.MainTaskButton.PerformClick();
			plugin.VerficationButton1.PerformClick();
			TaskProviders.ProviderFilePath = null;

			Assert.AreEqual(2, _shell.Tasks.Count);
			// Both buttons must add CallContext="SuppressSetupWarning" to the task's TaskInfo
			// before passing it to the shell.
			StringAssert.Contains("<TaskInfo ID=\"T1\" CallContext=\"SuppressSetupWarning\"", _shell.Tasks[0]);
			StringAssert.Contains("<TaskInfo ID=\"R1\" CallContext=\"SuppressSetupWarning\"", _shell.Tasks[1]);

			// With suppression off, the shell must get an EXECUTE_TASK_FROM_PROVIDER message
			// naming the provider and task id instead.
			SharedStaticHelpers.InvokeProviderTask(ws, "P.acx", "T1", false);
			StringAssert.Contains("Provider=\"P.acx\" TaskID=\"T1\"", _shell.Last(Sage.UI.AppShell.tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER), "without suppression the provider's task runs as it is");
		}

		/// <summary>Creates the wizard the BB task file names, as the hub does, and shows it.</summary>
		private WizardConfigurationComponent Open(bool preview)
		{
			// The BB task's root element supplies the Assembly, Type and Codebase the wizard is
			// created from.
			XmlElement task = ((XmlDocument)new ConfigurationService().GetTaskConfiguration("BB")).DocumentElement;
			IWizard wizard = (IWizard)Sage.Activation.TypeFactory.CreateDotNetComponent(task.GetAttribute("Assembly"), task.GetAttribute("Type"), task.GetAttribute("Codebase"));
			WorkingSet shared = new WorkingSet();
			shared.AddValue("AppShell", _shell);
			// The keys AppShell, ChecklistTaskLauncher and AccountingConnection are what the
			// wizard reads from its working set.
			shared.AddValue("ChecklistTaskLauncher", new ChecklistTaskLauncher(_shell));
			shared.AddValue("AccountingConnection", new AccountingConnectionInfo(_dataFolder));
			((IRequireWorkingSet)wizard).WorkingSet = shared;
			wizard.WizardID = "BB";
			wizard.PreviewMode = preview;
			Control host = wizard.HostControl;
			// Subscribed before the form shows, so no Finish or Close is missed.
			wizard.Finish += delegate(object sender, WizardEventArgs e) { _ended.Add("Finish " + e.WizardID); };
			wizard.Close += delegate(object sender, WizardEventArgs e) { _ended.Add("Close " + e.WizardID); };
			_form = new Form();
			_form.Size = new Size(900, 600);
			host.Dock = DockStyle.Fill;
			_form.Controls.Add(host);
			_form.Show();
			// Lets queued window messages run after Show before the test starts driving pages.
			Application.DoEvents();
			return Find<WizardConfigurationComponent>(host);
		}

		private static GridDataBoundGrid VendorGrid(WizardConfigurationComponent wizard)
		{
			// Overview to settings to payroll to vendor totals, the fourth page.
			wizard.MoveNext();
			wizard.MoveNext();
			wizard.MoveNext();
			return Find<GridDataBoundGrid>((Control)wizard.CurrentElement);
		}

		private static List<string> Column(DataGridView grid, string column)
		{
			List<string> values = new List<string>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				// A null cell value throws here.
				values.Add(row.Cells[column].Value.ToString());
			}
			return values;
		}

		private static List<string> Columns(DataGridView grid)
		{
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn column in grid.Columns)
			{
				columns.Add(column);
			}
			// Sorting by DisplayIndex gives the order shown on screen, not the order in the
			// collection.
			columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			return columns.ConvertAll(c => c.Name);
		}

		private static object Lock(string vendor, AccountingConnectionInfo connection)
		{
			System.Collections.Hashtable parms = new System.Collections.Hashtable();
			parms["@vendorId"] = vendor;
			// Returns the command's APM_MASTER_VENDOR result; callers treat non-null as the vendor
			// being free to lock.
			return EntityService.Run(connection, "AP_Entity_Commands:LockVendor", parms)["APM_MASTER_VENDOR"];
		}

		private bool BeginningBalancesMode()
		{
			return new ConfigurationService().DataFolderSettings.DataStore.GetBooleanValue("GeneralSettings", "BeginningBalancesMode");
		}

		/// <summary>The data folder's tables as they are stored.</summary>
		private string Snapshot()
		{
			string text = "";
			foreach (string file in Directory.GetFiles(_dataFolder, "*.xml"))
			{
				// Path plus content of every .xml table, so any rewrite, new table or removal
				// changes the string.
				text += file + File.ReadAllText(file);
			}
			return text;
		}
	}
}
