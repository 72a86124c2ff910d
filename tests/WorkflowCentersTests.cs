// Tests of 006, the workflow centers (Sage.Windows.Forms.CRE.WorkflowCenters); they show windows, so
// they run under Xvfb.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using Sage.Business.CRE;
using Sage.Data.CRE;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.UI.Help;
using Sage.Windows.Forms.CRE.WorkflowCenters;
using static Tests.UiTestSupport;

namespace Tests
{
	[TestFixture]
	public class WorkflowCentersTests
	{
		/// <summary>
		/// Per-test data folder under the temp path, made unique by a GUID so tests never share
		/// files; TearDown deletes it with everything saved into it.
		/// </summary>
		private string _dataFolder;
		/// <summary>
		/// Held from SetUp so TearDown can put the connection back, since CurrentConnectionInfo is
		/// static and later tests would otherwise point at a deleted folder.
		/// </summary>
		private AccountingConnectionInfo _previousConnection;
		/// <summary>
		/// Passed to each window's Open and to LinkItemFactory; tests then inspect its Messages
		/// list and its Tree.
		/// </summary>
		private TestShell _shell;
		/// <summary>
		/// Form under test, set by Open or directly by a test; TearDown disposes it with every
		/// other open form.
		/// </summary>
		private Form _form;

		[SetUp]
		public void SetUp()
		{
			// The "N" format gives 32 hex digits with no dashes, which keeps the folder name
			// short.
			_dataFolder = Path.Combine(Path.GetTempPath(), "wfc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_dataFolder);
			_previousConnection = CurrentConnectionInfo.GetAccountingInfo();
			// Must come before any window opens, because the windows read data through this
			// connection; the monthly tasks test relies on reading what it saved into _dataFolder.
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_dataFolder));
			_shell = new TestShell();
		}

		[TearDown]
		public void TearDown()
		{
			// Disposes every open form, including help popups and message boxes a test left
			// behind, so none of them carries over into the next test.
			OpenForms().ForEach(f => f.Dispose());
			CurrentConnectionInfo.SetAccountingInfo(_previousConnection);
			Directory.Delete(_dataFolder, true);
		}

		[Test]
		public void PayrollCenter_OpensTitledFromItsText_WithItsLinksTokensReplaced()
		{
			FormattingService formatting = new FormattingService(CurrentConnectionInfo.GetAccountingInfo());
			DataTable jobSections = formatting.GetSectionsForFieldCode(16);
			// The "Enter Project timecards" assertion depends on this: the link text's token is
			// replaced by this description.
			jobSections.Rows[0]["Description"] = "Project";
			formatting.SaveSections(jobSections);

			Open(new PayrollContentWindow());

			Assert.AreEqual("Payroll Workflow Center", _form.Text);
			Assert.IsNotNull(FindLink(_form, "Enter Project timecards"));
			// A tsDesktopTasks report gets " Report" after its name.
			Assert.IsNotNull(FindLink(_form, "Payroll register Report"));
		}

		[Test]
		public void TaskLink_SendsExecuteTaskWithItsTaskXml_OnTheShellBoard()
		{
			Open(new PayrollContentWindow());

			Click(FindLink(_form, "Monthly Tasks Workflow Center"));

			// Pumps events until at least one message arrives or 5000 ms pass; if none arrives,
			// Messages[0] throws and the test fails.
			Stopwatch watch = Stopwatch.StartNew();
			while (_shell.Messages.Count == 0 && watch.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			MessageTypeDescriptorReader message = new MessageTypeDescriptorReader(_shell.Messages[0]);
			Assert.AreEqual(tsAppShellMessages.EXECUTE_TASK, message.MessageId);
			XmlDocument task = new XmlDocument();
			task.LoadXml(message.ExtendedXml);
			// The TaskInfo element's Type attribute names the window class that the task opens.
			Assert.AreEqual("Sage.Windows.Forms.CRE.WorkflowCenters.MonthlyTasksContentWindow", task.SelectSingleNode("//TaskInfo/@Type").Value);
		}

		[Test]
		public void NavigationLink_ShowsTheCatalog_AndSelectsItsFolder()
		{
			TreeNode payroll = _shell.Tree.Nodes.Add("Payroll");
			payroll.Nodes.Add("Employees");
			payroll.Nodes.Add("Reports");
			Open(new PayrollContentWindow());
			// Hides the tree before the click, and the test then expects the first message to be
			// the catalog toggle.
			_shell.Tree.Visible = false;

			Click(FindLink(_form, "Payroll reports"));

			Assert.AreEqual(tsAppShellMessages.TOGGLE_CATALOG_MENU, new MessageTypeDescriptorReader(_shell.Messages[0]).MessageId);
			Assert.IsTrue(payroll.IsExpanded);
			// Nodes[1] is the "Reports" child, which matches the link's folder.
			Assert.AreEqual(payroll.Nodes[1], _shell.Tree.SelectedNode);
		}

		[Test]
		public void HtmlHelpLink_ShowsItsTopic()
		{
			Open(new PayrollContentWindow());

			Click(FindLink(_form, "Closing the payroll month"));

			// Find returns null when no popup opened, so the next assertion reports that case.
			PopupHelpWindow popup = (PopupHelpWindow)OpenForms().Find(f => f is PopupHelpWindow);
			Assert.IsNotNull(popup);
			Assert.AreEqual("Closing the payroll month", popup.Text);
			StringAssert.Contains("payroll register", popup.Controls["TopicText"].Text);
		}

		[Test]
		public void MonthlyTasksCenter_ShowsTheCurrentMonths_FromTheDataFolder()
		{
			// Seeds two month rows, PR for March 2024 and GL for January 2024; Job Cost gets no
			// row, so the window shows "no current month" for it.
			Save(_dataFolder, "CRE_APPLICATION_MONTH", new object[] { "PR", new DateTime(2024, 3, 1) }, new object[] { "GL", new DateTime(2024, 1, 1) });

			Open(new MonthlyTasksContentWindow());

			Assert.AreEqual("Monthly Tasks Workflow Center", _form.Text);
			List<string> texts = All<Control>(_form).ConvertAll(c => c.Text);
			// Builds the expected text with the same "MMMM yyyy" format in the current culture,
			// for example "Payroll: March 2024" under English.
			CollectionAssert.Contains(texts, "Payroll: " + new DateTime(2024, 3, 1).ToString("MMMM yyyy"));
			CollectionAssert.Contains(texts, "General Ledger: " + new DateTime(2024, 1, 1).ToString("MMMM yyyy"));
			CollectionAssert.Contains(texts, "Job Cost: no current month");
			CollectionAssert.Contains(texts, "No job is set up yet: Job Cost has nothing to close this month.");
		}

		[Test]
		public void IntroWindow_ShowsItsImage()
		{
			Open(new WorkflowCentersIntroContentWindow());

			// Assumes the picture box is the form's first control; the cast throws if it is not.
			PictureBox picture = (PictureBox)_form.Controls[0];
			Assert.IsNotNull(picture.Image);
			Assert.AreEqual("Workflow Centers", _form.Text);
		}

		[Test]
		public void BadLinkType_ShowsTheFactorysMessage_AndTheOtherLinksStillLoad()
		{
			XmlDocument links = new XmlDocument();
			// Three items: a valid Navigation link, a "Help" type that the factory rejects, and a
			// valid HtmlHelp link, so the test checks that the bad middle item does not stop the
			// last one.
			links.LoadXml("<Links><LinkItem LinkType=\"Navigation\"><Navigation LinkName=\"Reports\" FolderPath=\"[!Payroll][!Reports]\"/></LinkItem>"
				+ "<LinkItem LinkType=\"Help\"><HtmlHelp LinkName=\"Help\" HelpKeyword=\"A\" HelpFile=\"Payroll.htm\"/></LinkItem>"
				+ "<LinkItem LinkType=\"HtmlHelp\"><HtmlHelp LinkName=\"Topic\" HelpKeyword=\"B\" HelpFile=\"Payroll.htm\"/></LinkItem></Links>");
			LinkItemFactory factory = new LinkItemFactory(_shell);
			List<LinkItem> items = new List<LinkItem>();

			// The factory reports the bad type in a modal message box, so the loop runs inside
			// CatchMessageBoxes, whose timer closes the box and lets the loop continue.
			List<string> shown = CatchMessageBoxes(delegate
			{
				foreach (XmlNode node in links.SelectNodes("//LinkItem"))
				{
					items.Add(factory.CreateLinkItem(node));
				}
			});

			CollectionAssert.AreEqual(new[] { "Exception in CreateLinkItem: TaskLinkFactory.CreateLinkItem() Invalid LinkType: Help" }, shown);
			Assert.IsInstanceOf<NavigationLinkItem>(items[0]);
			// The rejected item comes back as null instead of throwing.
			Assert.IsNull(items[1]);
			Assert.AreEqual("Topic", items[2].Text);
		}

		[Test]
		public void LinkList_OnAMissingLinkFile_ReportsIt_AndListsNothing()
		{
			TaskLinkListBox list = new TaskLinkListBox();
			list.XmlLinkFile = "Missing.xml";
			_form = new Form();
			_form.Controls.Add(list);

			List<string> shown = CatchMessageBoxes(delegate
			{
				// The load error appears once the form is shown, so Show and DoEvents run inside
				// the catcher.
				_form.Show();
				Application.DoEvents();
			});

			Assert.AreEqual(1, shown.Count);
			StringAssert.StartsWith("Exception in _LoadLinks: ", shown[0]);
			Assert.AreEqual(0, list.Controls.Count);
		}

		private void Open(FormContentWindow window)
		{
			// Show followed by DoEvents lets the form's load handlers run before any assertion.
			_form = window.Open(_shell);
			_form.Show();
			Application.DoEvents();
		}

		private static LinkLabel FindLink(Control parent, string text)
		{
			// Matches on exact text and returns null when no LinkLabel under parent matches.
			return All<LinkLabel>(parent).Find(l => l.Text == text);
		}

		private static void Click(Control control)
		{
			// Invokes the protected OnClick through reflection, which raises Click the way a user
			// click would, without any mouse input.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>Runs the action, closing each message box it shows; returns their texts (Mono's message box form).</summary>
		private static List<string> CatchMessageBoxes(MethodInvoker action)
		{
			List<string> shown = new List<string>();
			// A Forms timer ticks on the UI thread, and the modal box's own message loop keeps it
			// ticking, so it can close the box while action is still blocked.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					// Only the message box form has this private field, so every other form is
					// skipped.
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null)
					{
						shown.Add((string)text.GetValue(form));
						form.Close();
						// Closes one box per tick, so each box stays open for up to about 100 ms.
						break;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Disposing stops the timer so it cannot catch boxes shown by later code.
				timer.Dispose();
			}
			return shown;
		}
	}
}
