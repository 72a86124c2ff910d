// Stand-in for the application shell's task references, task providers and active-task registry
// (Sage.UI.AppShell, Sage.AOF.Provider).
//
// Task XML, as the shell stand-in reads it (a link file's task node, a provider file's task, a message):
//   <TaskElement Assembly="assembly name">
//     <TaskInfo ID="task id" Type="class" ShortName="title" [Codebase=".."] [Url=".."]
//               [Enabled="false"] [Visible="false"] [WindowStrategy=".."] [CallContext=".."]/>
//   </TaskElement>
// Each attribute is read from TaskInfo, else from the root element. A Type deriving from
// FormContentWindow is opened by the shell; a Url or any other task is shown as what would run.
using System;
using System.IO;
using System.Xml;
using Sage.AOF;
using Sage.AOF.Provider;

namespace Sage.UI.AppShell
{
	public interface ITask
	{
		string ID { get; }

		bool Visible { get; }

		bool Enabled { get; }
	}

	/// <summary>A task read from its task XML.</summary>
	public class TaskReference : ITask
	{
		private readonly XmlElement _root;
		private readonly XmlElement _info;

		public TaskReference(string taskXml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(taskXml);
			_root = doc.DocumentElement;
			_info = _root.Name == "TaskInfo" ? _root : (_root.SelectSingleNode(".//TaskInfo") as XmlElement ?? _root);
			Xml = taskXml;
		}

		public string Xml { get; private set; }

		public string ID { get { return Attribute("ID") ?? Attribute("TaskID"); } }

		public string ShortName { get { return Attribute("ShortName") ?? Attribute("Title") ?? ID; } }

		public string Assembly { get { return Attribute("Assembly"); } }

		public string Type { get { return Attribute("Type"); } }

		public string Codebase { get { return Attribute("Codebase"); } }

		public string Url { get { return Attribute("Url"); } }

		public bool Visible { get { return !"false".Equals(Attribute("Visible"), StringComparison.OrdinalIgnoreCase); } }

		public bool Enabled { get { return !"false".Equals(Attribute("Enabled"), StringComparison.OrdinalIgnoreCase); } }

		public string Attribute(string name)
		{
			if (_info.HasAttribute(name))
			{
				return _info.GetAttribute(name);
			}
			return _root.HasAttribute(name) ? _root.GetAttribute(name) : null;
		}
	}

	/// <summary>Makes task references for a shell.</summary>
	public class TaskReferenceFactory
	{
		private IAppShell _appShell;

		public void Initialize(IAppShell appShell)
		{
			_appShell = appShell;
		}

		public ITask CreateTask(string taskXml)
		{
			return new TaskReference(taskXml);
		}

		/// <summary>The task's XML from the shell's provider file (this stand-in serves one product).</summary>
		public string GetTaskXml(string productName, string providerFile, string taskId)
		{
			return TaskProviders.GetTaskXml(providerFile, taskId);
		}
	}

	/// <summary>Reads a task XML for a caller that wants its ID and whether it may be seen and run.</summary>
	public class LoadTask : Agent
	{
		public string TaskXml { get; set; }

		public IAppShell AppShell { get; set; }

		public string TaskID { get; private set; }

		public bool Enabled { get; private set; }

		public bool Visible { get; private set; }

		protected override void OnActivate()
		{
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(AppShell);
			ITask task = factory.CreateTask(TaskXml);
			TaskID = task.ID;
			Enabled = task.Enabled;
			Visible = task.Visible;
		}
	}

	public interface IActiveTaskRegistryProvider
	{
		IActiveTaskRegistry ActiveTaskRegistry { get; }
	}

	public interface IActiveTaskRegistry
	{
		event ActiveTaskRegistryChangedHandler RegistryChanged;
	}

	public delegate void ActiveTaskRegistryChangedHandler(object sender, ActiveTaskRegistryChangedArgs e);

	public class ActiveTaskRegistryChangedArgs : EventArgs
	{
		public ActiveTaskRegistryChangedArgs(ITask task, bool registering)
		{
			Task = task;
			Registering = registering;
		}

		public ITask Task { get; private set; }

		public bool Registering { get; private set; }
	}

	/// <summary>The tasks a shell is running; it raises RegistryChanged as they start and end.</summary>
	public class ActiveTaskRegistry : IActiveTaskRegistry
	{
		public event ActiveTaskRegistryChangedHandler RegistryChanged;

		public void Register(ITask task)
		{
			Raise(task, true);
		}

		public void Unregister(ITask task)
		{
			Raise(task, false);
		}

		private void Raise(ITask task, bool registering)
		{
			ActiveTaskRegistryChangedHandler handler = RegistryChanged;
			if (handler != null)
			{
				handler(this, new ActiveTaskRegistryChangedArgs(task, registering));
			}
		}
	}
}

namespace Sage.AOF.Provider
{
	/// <summary>
	/// The shell's task providers, read from its provider file (Providers.xml beside the program, or the
	/// file set in <see cref="ProviderFilePath"/>):
	/// &lt;Providers&gt;&lt;Provider Name="file.acx"&gt;task XML ...&lt;/Provider&gt;...&lt;/Providers&gt;.
	/// </summary>
	public static class TaskProviders
	{
		private static string _path;

		public static string ProviderFilePath
		{
			get { return _path ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Providers.xml"); }
			set { _path = value; }
		}

		/// <summary>The XML of the task with the id in the named provider (any provider when null), or null.</summary>
		public static string GetTaskXml(string providerFile, string taskId)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(ProviderFilePath);
			foreach (XmlElement provider in doc.DocumentElement.SelectNodes("Provider"))
			{
				if (providerFile != null && !string.Equals(provider.GetAttribute("Name"), providerFile, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				foreach (XmlNode task in provider.ChildNodes)
				{
					if (task is XmlElement && string.Equals(new Sage.UI.AppShell.TaskReference(task.OuterXml).ID, taskId, StringComparison.OrdinalIgnoreCase))
					{
						return task.OuterXml;
					}
				}
			}
			return null;
		}
	}
}
