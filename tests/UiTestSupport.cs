// Helpers of the UI tests (setup hub, first run, beginning-balance wizard, workflow centers).
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Sage.Data.CRE;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.UI.Core;

namespace Tests
{
	/// <summary>Finds controls and open forms; copies folders and stores tables in a data folder.</summary>
	internal static class UiTestSupport
	{
		/// <summary>Every T under the root, depth first.</summary>
		internal static List<T> All<T>(Control root) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control child in root.Controls)
			{
				if (child is T)
				{
					found.Add((T)child);
				}
				found.AddRange(All<T>(child));
			}
			return found;
		}

		/// <summary>Every T under the root from top to bottom.</summary>
		internal static List<T> ByTop<T>(Control root) where T : Control
		{
			List<T> found = All<T>(root);
			found.Sort((a, b) => a.Top.CompareTo(b.Top));
			return found;
		}

		/// <summary>The first T under the root with the name (any name when null), or null.</summary>
		internal static T Find<T>(Control root, string name = null) where T : Control
		{
			return All<T>(root).Find(c => name == null || c.Name == name);
		}

		/// <summary>The first button under the root whose text less its &amp; is the text, or null.</summary>
		internal static Button FindButton(Control root, string text)
		{
			return All<Button>(root).Find(b => b.Text.Replace("&", "") == text);
		}

		internal static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			return forms;
		}

		internal static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			}
			foreach (string folder in Directory.GetDirectories(from))
			{
				Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
			}
		}

		/// <summary>Stores the table with the rows in the data folder.</summary>
		internal static void Save(string dataFolder, string table, params object[][] rows)
		{
			DataTable dt = DataFolder.NewTable(table);
			foreach (object[] row in rows)
			{
				dt.Rows.Add(row);
			}
			DataFolder.SaveTable(dataFolder, dt);
		}
	}

	/// <summary>
	/// The host shell: a catalog tree, and a board whose task and catalog messages it keeps; each task it is
	/// sent stays in its active-task registry for Delay ms.
	/// </summary>
	internal class TestShell : IAppShell, IActiveTaskRegistryProvider, IMessageTarget
	{
		private readonly ActiveTaskRegistry _registry = new ActiveTaskRegistry();

		/// <summary>The message descriptors received, in order.</summary>
		public readonly List<string> Messages = new List<string>();
		public readonly TreeView Tree = new TreeView();
		public int Delay;

		public TestShell()
		{
			Catalog = new Catalog(Tree);
			LocalMessageBoard = new MessageBoard();
			foreach (string id in new[] { tsAppShellMessages.EXECUTE_TASK, tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER, tsAppShellMessages.TOGGLE_CATALOG_MENU })
			{
				LocalMessageBoard.TargetCache.AddRunningTarget(id, this);
			}
		}

		public string ID { get { return "TestShell"; } }

		public MessageBoard LocalMessageBoard { get; private set; }

		public Catalog Catalog { get; private set; }

		public IActiveTaskRegistry ActiveTaskRegistry { get { return _registry; } }

		/// <summary>The extended XML of the tasks sent, in order.</summary>
		public List<string> Tasks { get { return Sent(tsAppShellMessages.EXECUTE_TASK); } }

		public void ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			lock (Messages)
			{
				Messages.Add(xmlTypeDescriptor);
			}
			MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			if (reader.MessageId == tsAppShellMessages.EXECUTE_TASK)
			{
				TaskReference task = new TaskReference(reader.ExtendedXml);
				_registry.Register(task);
				ThreadPool.QueueUserWorkItem(delegate { Thread.Sleep(Delay); _registry.Unregister(task); });
			}
		}

		/// <summary>The extended XML of the last message sent with the id, or null.</summary>
		public string Last(string messageId)
		{
			List<string> sent = Sent(messageId);
			return sent.Count == 0 ? null : sent[sent.Count - 1];
		}

		private List<string> Sent(string messageId)
		{
			List<string> sent = new List<string>();
			lock (Messages)
			{
				foreach (string message in Messages)
				{
					MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(message);
					if (reader.MessageId == messageId)
					{
						sent.Add(reader.ExtendedXml);
					}
				}
			}
			return sent;
		}
	}
}
