/*
 * Runs the setup hub against a temporary data folder and a copy of the shared configuration. SetUp
 * rewrites the beginning-balance entry of that copy to load TestWizard, points
 * SharedConfigLocation and the accounting connection at the temporary folders, and marks setup as
 * past its first run so the window opens on the hub. Tests click row links through LinkLabel's
 * protected OnLinkClicked, answer modal message boxes from a timer that records their captions,
 * and then check row states, instruction text, stored tables and the last message the TestShell
 * received.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Configuration;
using Sage.Data.CRE;
using Sage.UI.AppShell;
using Sage.Windows.Forms.CRE.SetupCentral;
using static Tests.UiTestSupport;

namespace Tests
{
	/// <summary>
	/// The setup hub as the shell opens it (SetupCentralContentWindow), on a data folder and a copy of the
	/// configuration of its own, with a shell that records the messages it is sent. Runs under Xvfb.
	/// </summary>
	[TestFixture]
	public class SetupCentralHubTests
	{
		private string _dataFolder;
		private string _configFolder;
		private TestShell _shell;
		/// <summary>
		/// NUnit uses one fixture instance for all its tests, so SetUp clears this list each time.
		/// </summary>
		private readonly List<string> _messageBoxes = new List<string>();
		private string _sharedConfigLocation;

		[SetUp]
		public void SetUp()
		{
			string root = Path.Combine(Path.GetTempPath(), "SetupCentralHubTests" + Guid.NewGuid().ToString("N"));
			_dataFolder = Path.Combine(root, "Data");
			_configFolder = Path.Combine(root, "config");
			Directory.CreateDirectory(_dataFolder);
			Copy(LibraryManager.SharedConfigLocation, _configFolder);
			// The beginning-balance task runs the test wizard below; its dependency on go-live stays.
			string bb = Path.Combine(_configFolder, "CRE", "SetupCentral", "BegBalWizard.xml");
			// Only the assembly name and the type name are replaced; the rest of the entry,
			// including its dependency on go-live, is kept.
			File.WriteAllText(bb, File.ReadAllText(bb).Replace("Assembly=\"Sage.Windows.Forms.CRE.BegBal.SetupWizard\"", "Assembly=\"" + typeof(TestWizard).Assembly.GetName().Name + "\"")
				.Replace("Sage.Windows.Forms.CRE.BegBal.SetupWizard.BBSetupWizard", typeof(TestWizard).FullName));
			_sharedConfigLocation = Environment.GetEnvironmentVariable("SharedConfigLocation");
			Environment.SetEnvironmentVariable("SharedConfigLocation", _configFolder);
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_dataFolder));
			// Past the first run, the window shows the hub directly instead of the welcome wizard.
			new ConfigurationService().SetupCentralState = SetupState.NotFirstRun;
			_shell = new TestShell();
			_messageBoxes.Clear();
		}

		[TearDown]
		public void TearDown()
		{
			OpenForms().ForEach(f => f.Dispose());
			Environment.SetEnvironmentVariable("SharedConfigLocation", _sharedConfigLocation);
			// The parent of the data folder is the temporary root, so this removes both the data
			// and the config copies.
			Directory.Delete(Path.GetDirectoryName(_dataFolder), true);
		}

		[Test]
		public void HubListsTheTasksInOrderAndItsInstructionsFollowProgress()
		{
			FormattingService formatting = new FormattingService(new AccountingConnectionInfo(_dataFolder));
			DataTable sections = formatting.GetSectionsForFieldCode(1);
			// Renaming the first section of field code 1 shows that the beginning-balance
			// description uses the current name: "Opening balances of each Ledger account and
			// Job".
			sections.Rows[0]["Description"] = "Ledger account";
			formatting.SaveSections(sections);

			Form form = Open();

			List<SetupCentralHubTask> rows = Rows(form);
			CollectionAssert.AreEqual(new[] { "BB", "GL", "CM" }, rows.ConvertAll(r => r.TaskID));
			Assert.AreEqual("Enter beginning balances", rows[0].TaskName);
			Assert.AreEqual("Opening balances of each Ledger account and Job", rows[0].TaskDescription);
			Assert.AreEqual(TaskTimeCommitment.Extended, rows[0].TimeCommitment);
			Assert.AreEqual(TaskTimeCommitment.Moderate, rows[1].TimeCommitment);
			Assert.IsTrue(Find<Button>(rows[1], "_ChecklistButton").Visible);

			SetupCentralHub hub = Find<SetupCentralHub>(form);
			ConfigurationService config = new ConfigurationService();
			// The instruction text follows progress: InitialVisit, then GoLiveNext once BB is
			// complete, then AnyTaskHasFinished after CM, then Completed in PostSetup. State
			// changed through another service instance is picked up only after RefreshTask.
			Assert.AreEqual(Instruction("InitialVisit"), Instructions(form));
			config.SetSetupTaskState("BB", SetupTaskState.Complete);
			hub.RefreshTask("BB");
			Assert.AreEqual(Instruction("GoLiveNext"), Instructions(form));
			Assert.IsTrue(Find<PictureBox>(rows[0], "_CompletionStatusPictureBox").Visible);
			config.SetSetupTaskState("CM", SetupTaskState.Complete);
			hub.RefreshTask("CM");
			Assert.AreEqual(Instruction("AnyTaskHasFinished"), Instructions(form));
			config.SetupCentralState = SetupState.PostSetup;
			hub.RefreshTask("CM");
			Assert.AreEqual(Instruction("Completed"), Instructions(form));
		}

		[Test]
		public void GoLiveWarnsClosesPriorPeriodsShowsNextStepsAndClosesTheHub()
		{
			// One open period a year back and one a month ahead; going live should close only the
			// past one.
			Save(_dataFolder, "GLM_PERIOD", new object[] { 1, DateTime.Today.AddYears(-1), false }, new object[] { 2, DateTime.Today.AddMonths(1), false });
			Form form = Open();

			// The answer is armed before the click, because the message box is modal and the click
			// does not return until it is answered.
			Answer("Yes");
			ClickLink(Rows(form)[1], "_ApplicationLink");

			CollectionAssert.AreEqual(new[] { "Go Live" }, _messageBoxes);
			DataTable stored = DataFolder.LoadTable(_dataFolder, "GLM_PERIOD");
			Assert.AreEqual(true, stored.Rows[0]["CLOSED"]);
			Assert.AreEqual(false, stored.Rows[1]["CLOSED"]);
			Assert.AreEqual(SetupState.PostSetup, new ConfigurationService().SetupCentralState);
			Assert.AreEqual(SetupTaskState.Complete, new ConfigurationService().GetSetupTaskState("GL"));
			StringAssert.Contains("ReqInfoCompletionPages/CompletionPage.html", _shell.Last(tsAppShellMessages.EXECUTE_TASK));
			StringAssert.Contains("ShortName=\"Next Steps\"", _shell.Last(tsAppShellMessages.EXECUTE_TASK));
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void GoLiveAnsweredNoLeavesTheDataFolderInSetup()
		{
			Form form = Open();

			// Answering No leaves the setup state, the GL row and the window as they were.
			Answer("No");
			ClickLink(Rows(form)[1], "_ApplicationLink");

			Assert.AreEqual(SetupState.NotFirstRun, new ConfigurationService().SetupCentralState);
			Assert.AreEqual(SetupTaskState.NotStarted, Rows(form)[1].TaskState);
			Assert.IsFalse(form.IsDisposed);
		}

		[Test]
		public void CloseMonthOpensTheMonthlyWorkflowsAndDoneMarksItCompleteForTheNextStart()
		{
			Form form = Open();

			ClickLink(Rows(form)[2], "_ApplicationLink");

			// The close-month link sends a task-from-provider message, and the row moves to
			// InProgress; Done, answered Yes, then marks it Complete, and a fresh window still
			// shows it as Complete.
			StringAssert.Contains("TaskID=\"737DAE6C-ED44-4c26-971D-3B2630E7A00B\"", _shell.Last(tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER));
			Assert.AreEqual(SetupTaskState.InProgress, Rows(form)[2].TaskState);
			Answer("Yes");
			ClickLink(Rows(form)[2], "_DoneLink");
			Assert.AreEqual(SetupTaskState.Complete, Rows(form)[2].TaskState);
			form.Close();

			SetupCentralHubTask reopened = Rows(Open())[2];
			Assert.AreEqual(SetupTaskState.Complete, reopened.TaskState);
			Assert.IsTrue(Find<PictureBox>(reopened, "_CompletionStatusPictureBox").Visible);
		}

		[Test]
		public void WizardPreviewsUntilItsDependencyIsCompleteAndFinishMarksItComplete()
		{
			Form form = Open();
			SetupCentralHub hub = Find<SetupCentralHub>(form);

			// BB depends on GL, which is not complete yet, so the wizard opens in preview after a
			// "Preview Mode" box. The hub is hidden while the wizard runs, and Close returns to
			// the hub with the task still NotBegun.
			Answer("OK");
			ClickLink(Rows(form)[0], "_ApplicationLink");
			CollectionAssert.AreEqual(new[] { "Preview Mode" }, _messageBoxes);
			Assert.IsTrue(TestWizard.Last.PreviewMode);
			Assert.IsFalse(hub.Visible);
			TestWizard.Last.Raise(false);
			Assert.IsTrue(hub.Visible);
			Assert.AreEqual(SetupTaskState.NotBegun, Rows(form)[0].TaskState);

			// With GL complete, the same link runs the wizard normally and sets BB to InProgress;
			// Finish then marks it Complete.
			new ConfigurationService().SetSetupTaskState("GL", SetupTaskState.Complete);
			ClickLink(Rows(form)[0], "_ApplicationLink");
			Assert.IsFalse(TestWizard.Last.PreviewMode);
			Assert.AreEqual(SetupTaskState.InProgress, new ConfigurationService().GetSetupTaskState("BB"));
			TestWizard.Last.Raise(true);
			Assert.IsTrue(hub.Visible);
			Assert.AreEqual(SetupTaskState.Complete, Rows(form)[0].TaskState);
		}

		[Test]
		public void WizardWhoseAssemblyIsMissingShowsTheFramesMessage()
		{
			string bb = Path.Combine(_configFolder, "CRE", "SetupCentral", "BegBalWizard.xml");
			// The assembly written in SetUp is swapped for one that cannot be loaded, so the click
			// shows a "Setup Central" box and the hub stays visible.
			File.WriteAllText(bb, File.ReadAllText(bb).Replace("Assembly=\"" + typeof(TestWizard).Assembly.GetName().Name + "\"", "Assembly=\"NoSuchAssembly\""));
			Form form = Open();

			Answer("OK");
			ClickLink(Rows(form)[0], "_ApplicationLink");

			CollectionAssert.AreEqual(new[] { "Setup Central" }, _messageBoxes);
			Assert.IsTrue(Find<SetupCentralHub>(form).Visible);
		}

		[Test]
		public void ChecklistButtonSendsTheChecklistPageAndFinishLaterClosesTheWindow()
		{
			Form form = Open();

			// The checklist button sends the help page for go-live as an EXECUTE_TASK message.
			Find<Button>(Rows(form)[1], "_ChecklistButton").PerformClick();
			StringAssert.Contains("SetupCentralGeneralInfo.chm\\ReqInfo/GoLive.htm", _shell.Last(tsAppShellMessages.EXECUTE_TASK));
			StringAssert.Contains("ShortName=\"Go live Required Information\"", _shell.Last(tsAppShellMessages.EXECUTE_TASK));

			Find<Button>(form, "btnFinishLater").PerformClick();
			Assert.IsTrue(form.IsDisposed);
		}

		/// <summary>Opens the hub the way the shell does and shows it.</summary>
		private Form Open()
		{
			Form form = new SetupCentralContentWindow().Open(_shell);
			form.Show();
			// Pumping messages lets the load handlers run before the test inspects the window.
			Application.DoEvents();
			return form;
		}

		/// <summary>The task rows from top to bottom.</summary>
		private static List<SetupCentralHubTask> Rows(Control root)
		{
			// Sorting by Top makes index 0, 1 and 2 the BB, GL and CM rows, in the order the first
			// test asserts.
			return ByTop<SetupCentralHubTask>(root);
		}

		private static string Instructions(Form form)
		{
			return Find<SetupCentralHubInstructions>(form).ContentDescription;
		}

		private string Instruction(string name)
		{
			// The expected text is read from the same SetupCentral.xml, so the assertions do not
			// hard-code the wording.
			return new TextService(Path.Combine(GlobalUtilities.TextServicesPath, "SetupCentral.xml")).GetText("//MainSetupHub/OnScreenInstructions/" + name);
		}

		/// <summary>Clicks a row's link as the user does.</summary>
		private static void ClickLink(Control row, string name)
		{
			LinkLabel link = Find<LinkLabel>(row, name);
			// LinkLabel has no PerformClick. Invoking the protected OnLinkClicked with the first
			// link raises LinkClicked as a user click would. An exception from a handler arrives
			// wrapped in a TargetInvocationException.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}

		/// <summary>Answers the next message box with the button, recording its caption.</summary>
		private void Answer(string button)
		{
			// A Windows Forms timer ticks on the UI thread, including inside a modal box's message
			// loop, so it can answer the box while the click that opened it is still running.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form box in OpenForms())
				{
					Button answer = FindButton(box, button);
					// Only a modal form counts, so a button with the same text on the hub window
					// itself is never clicked.
					if (box.Modal && answer != null)
					{
						timer.Stop();
						_messageBoxes.Add(box.Text);
						answer.PerformClick();
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>A wizard the beginning-balance task runs in these tests; it shows a panel.</summary>
		public class TestWizard : IWizard, IRequireWorkingSet
		{
			/// <summary>
			/// Set by the constructor, so a test can reach the instance the hub created from the
			/// configuration.
			/// </summary>
			public static TestWizard Last;
			private readonly Panel _panel = new Panel();

			public TestWizard()
			{
				Last = this;
			}

			public event WizardEvent Finish;

			public event WizardEvent Close;

			public string WizardID { get; set; }

			public Control HostControl { get { return _panel; } }

			/// <summary>
			/// Lets the hub open this wizard in preview while its dependency is incomplete.
			/// </summary>
			public bool HasPreviewMode { get { return true; } }

			public bool PreviewMode { get; set; }

			public WorkingSet WorkingSet { get; set; }

			public bool CheckPreconditions()
			{
				return true;
			}

			public bool CanClose()
			{
				return true;
			}

			public void OnContentWindowClose()
			{
			}

			/// <summary>Ends the wizard with Finish or Close.</summary>
			public void Raise(bool finish)
			{
				// Raises Finish when finish is true and Close otherwise, passing this wizard's
				// WizardID in the arguments.
				WizardEvent handler = finish ? Finish : Close;
				handler(this, new WizardEventArgs(WizardID));
			}
		}
	}
}
