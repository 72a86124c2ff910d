// Stand-in for the application shell's main window: a catalog tree, one content area and a status line,
// serving the shell's messages on its local message board.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Sage.Activation;
using Sage.AOF.Provider;
using Sage.Messaging;
using Sage.Messaging.Payloads;
using Sage.UI.AppShell;
using Sage.UI.Core;

namespace AppShell
{
	public class ShellWindow : Form, IAppShell, IActiveTaskRegistryProvider, IMessageTarget
	{
		private readonly ShellContext _context;
		private readonly string _id = Guid.NewGuid().ToString();
		private readonly MessageBoard _board;
		private readonly ActiveTaskRegistry _registry = new ActiveTaskRegistry();
		private readonly TreeView _tree = new TreeView();
		private readonly Splitter _splitter = new Splitter();
		private readonly Panel _content = new Panel();
		private readonly ToolStripStatusLabel _status = new ToolStripStatusLabel();
		private readonly Catalog _catalog;
		private FormContentWindow _contentWindow;
		private bool _contentClosed;

		public ShellWindow(ShellContext context)
		{
			_context = context;
			Text = "AppShell";
			Size = new Size(1200, 860);
			_content.Dock = DockStyle.Fill;
			_content.Name = "Content";
			_tree.Dock = DockStyle.Left;
			_tree.Width = 200;
			_tree.Name = "Catalog";
			_tree.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
			{
				if (e.Node.Tag is string)
				{
					SendTask(tsAppShellMessages.EXECUTE_TASK, (string)e.Node.Tag);
				}
			};
			_splitter.Dock = DockStyle.Left;
			StatusStrip strip = new StatusStrip();
			_status.Spring = true;
			_status.TextAlign = ContentAlignment.MiddleLeft;
			strip.Items.Add(_status);
			Controls.Add(_content);
			Controls.Add(_splitter);
			Controls.Add(_tree);
			Controls.Add(strip);
			LoadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Catalog.xml"));
			_catalog = new Catalog(_tree);

			// Made after the form, so posted messages come back on this window's thread.
			_board = new MessageBoard();
			_board.TargetCache.AddRunningTarget(tsAppShellMessages.EXECUTE_TASK, this);
			_board.TargetCache.AddRunningTarget(tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER, this);
			_board.TargetCache.AddRunningTarget(tsAppShellMessages.TOGGLE_CATALOG_MENU, this);
		}

		public string ID { get { return _id; } }

		public MessageBoard LocalMessageBoard { get { return _board; } }

		public Catalog Catalog { get { return _catalog; } }

		public IActiveTaskRegistry ActiveTaskRegistry { get { return _registry; } }

		public void ShowStatus(string text)
		{
			_status.Text = text;
			Console.WriteLine(text);
		}

		/// <summary>
		/// Creates the content window class ("Type" or "Type, Assembly"; without an assembly the class's
		/// namespace and its parents are tried as assembly names) and shows its form. Returns an error or null.
		/// </summary>
		public string OpenContentWindow(string typeName, string assembly)
		{
			if (typeName.Contains(","))
			{
				assembly = typeName.Substring(typeName.IndexOf(',') + 1).Trim();
				typeName = typeName.Substring(0, typeName.IndexOf(',')).Trim();
			}
			System.Collections.ArrayList candidates = new System.Collections.ArrayList();
			for (string name = typeName; assembly == null && name.LastIndexOf('.') > 0; )
			{
				name = name.Substring(0, name.LastIndexOf('.'));
				candidates.Add(name);
			}
			if (assembly != null)
			{
				candidates.Add(assembly);
			}
			string error = null;
			foreach (string candidate in candidates)
			{
				try
				{
					FormContentWindow window = TypeFactory.CreateDotNetComponent(candidate, typeName, null) as FormContentWindow;
					if (window == null)
					{
						return typeName + " is not a content window.";
					}
					ShowContent(window);
					return null;
				}
				catch (TypeFactoryException e)
				{
					// The next name is tried; the first name's failure is the one reported.
					error = error ?? e.Message;
				}
			}
			return error;
		}

		private void ShowContent(FormContentWindow window)
		{
			_contentWindow = window;
			Form form = window.Open(this);
			Text = "AppShell - " + (window.Name ?? form.Text);
			form.TopLevel = false;
			form.FormBorderStyle = FormBorderStyle.None;
			form.Dock = DockStyle.Fill;
			_content.Controls.Add(form);
			form.Show();
			window.Closed += delegate
			{
				if (!_contentClosed)
				{
					_contentClosed = true;
					BeginInvoke(new MethodInvoker(Close));
				}
			};
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (_contentWindow != null && !_contentClosed && !_contentWindow.CanClose())
			{
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (_contentWindow != null && !_contentClosed)
			{
				_contentClosed = true;
				_contentWindow.Close(true);
			}
			base.OnFormClosed(e);
		}

		public void ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			IMessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			string extended = reader.ExtendedXml ?? "";
			switch (reader.MessageId)
			{
				case tsAppShellMessages.TOGGLE_CATALOG_MENU:
					_tree.Visible = !_tree.Visible;
					_splitter.Visible = _tree.Visible;
					break;
				case tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER:
					TaskInfoPayload info = new TaskInfoPayload(extended);
					RunTask(TaskProviders.GetTaskXml(info.Provider, info.TaskID), info.TaskID);
					break;
				case tsAppShellMessages.EXECUTE_TASK:
					// A bare task id is looked up among the shell's providers.
					string xml = extended.TrimStart().StartsWith("<") ? extended : TaskProviders.GetTaskXml(null, extended.Trim());
					RunTask(xml, extended);
					break;
			}
		}

		/// <summary>
		/// Registers the task while it runs: a task naming a content window opens it in a new shell window
		/// (active until that closes); any other task is shown on the status line as what would run.
		/// </summary>
		private void RunTask(string taskXml, string requested)
		{
			if (taskXml == null)
			{
				ShowStatus("Unknown task: " + requested);
				return;
			}
			TaskReference task = new TaskReference(taskXml);
			if (!task.Enabled)
			{
				ShowStatus("Task not enabled: " + task.ShortName);
				return;
			}
			_registry.Register(task);
			bool active = false;
			try
			{
				object created = null;
				if (task.Type != null)
				{
					created = TypeFactory.CreateDotNetComponent(task.Assembly, task.Type, task.Codebase);
				}
				FormContentWindow window = created as FormContentWindow;
				if (window != null)
				{
					ShellWindow shell = _context.NewWindow();
					shell.ShowContent(window);
					window.Closed += delegate { _registry.Unregister(task); };
					active = true;
					ShowStatus("Opened " + task.ShortName);
				}
				else
				{
					if (created is IDisposable)
					{
						((IDisposable)created).Dispose();
					}
					ShowStatus(task.Url != null ? string.Format("Would open {0}: {1}", task.ShortName, task.Url)
						: string.Format("Would run {0} ({1}{2})", task.ShortName, task.Type ?? task.ID, task.Assembly == null ? "" : " in " + task.Assembly));
				}
			}
			catch (TypeFactoryException e)
			{
				ShowStatus(e.Message);
			}
			finally
			{
				if (!active)
				{
					_registry.Unregister(task);
				}
			}
		}

		private void SendTask(string messageId, string extendedXml)
		{
			IMessageTypeDescriptor descriptor = new MessageTypeDescriptor(messageId);
			descriptor.ExtendedXml = extendedXml;
			_board.SendMessage(descriptor.Xml, null);
		}

		/// <summary>Catalog file: nested &lt;Folder Name=".."&gt; elements holding task XML elements.</summary>
		private void LoadCatalog(string file)
		{
			if (!File.Exists(file))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(file);
			AddNodes(_tree.Nodes, doc.DocumentElement);
		}

		private static void AddNodes(TreeNodeCollection nodes, XmlElement parent)
		{
			foreach (XmlNode child in parent.ChildNodes)
			{
				XmlElement element = child as XmlElement;
				if (element == null)
				{
					continue;
				}
				if (element.Name == "Folder")
				{
					AddNodes(nodes.Add(element.GetAttribute("Name")).Nodes, element);
				}
				else
				{
					TreeNode node = nodes.Add(new TaskReference(element.OuterXml).ShortName);
					node.Tag = element.OuterXml;
				}
			}
		}
	}
}
