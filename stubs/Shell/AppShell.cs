// Stand-in for the application shell's host interfaces (Sage.UI.AppShell): what a content window is
// given by the shell that hosts it, and the base class of the content windows the shell opens.
using System;
using System.Windows.Forms;
using Sage.Messaging;
using Sage.UI.Core;

namespace Sage.UI.AppShell
{
	/// <summary>The shell as a hosted window sees it.</summary>
	public interface IAppShell
	{
		/// <summary>Identifies this shell instance.</summary>
		string ID { get; }

		/// <summary>The board the shell serves its messages (tsAppShellMessages) on.</summary>
		MessageBoard LocalMessageBoard { get; }

		/// <summary>The shell's catalog of folders and tasks.</summary>
		Catalog Catalog { get; }
	}

	/// <summary>Messages the shell serves on its local message board.</summary>
	public static class tsAppShellMessages
	{
		/// <summary>ExtendedXml: a task XML, or a bare task id from the shell's providers.</summary>
		public const string EXECUTE_TASK = "EXECUTE_TASK";

		/// <summary>ExtendedXml: &lt;TaskInfo Provider=".." TaskID=".."/&gt;.</summary>
		public const string EXECUTE_TASK_FROM_PROVIDER = "EXECUTE_TASK_FROM_PROVIDER";

		/// <summary>Shows or hides the catalog tree.</summary>
		public const string TOGGLE_CATALOG_MENU = "TOGGLE_CATALOG_MENU";
	}

	/// <summary>
	/// A window the shell opens by class name: the shell calls <see cref="Open"/>, shows the returned form
	/// in its content area, asks <see cref="CanClose"/> before it closes and calls <see cref="Close"/> then.
	/// When the form closes itself, <see cref="Closed"/> tells the shell.
	/// </summary>
	public abstract class FormContentWindow
	{
		private Form _form;
		private bool _closed;

		public string Name { get; set; }

		public bool EnableWhatsThisHelp { get; set; }

		public IAppShell AppShell { get; private set; }

		/// <summary>The form made by CreateContentWindow, once opened.</summary>
		public Form Form
		{
			get { return _form; }
		}

		/// <summary>Raised once when the content window has closed.</summary>
		public event EventHandler Closed;

		protected abstract Form CreateContentWindow();

		protected virtual bool OnCanClose()
		{
			return true;
		}

		protected virtual void OnClose(bool formClosed)
		{
		}

		public Form Open(IAppShell appShell)
		{
			AppShell = appShell;
			_form = CreateContentWindow();
			if (EnableWhatsThisHelp)
			{
				_form.HelpButton = true;
			}
			_form.FormClosed += delegate { Close(true); };
			_form.Disposed += delegate { Close(true); };
			return _form;
		}

		public bool CanClose()
		{
			return OnCanClose();
		}

		/// <summary>Tells the window it is closing (once) and raises Closed.</summary>
		public void Close(bool formClosed)
		{
			if (_closed)
			{
				return;
			}
			_closed = true;
			OnClose(formClosed);
			if (Closed != null)
			{
				Closed(this, EventArgs.Empty);
			}
		}
	}
}

namespace Sage.UI.Core
{
	/// <summary>The shell's catalog: a tree of folders and the tasks in them.</summary>
	public class Catalog
	{
		public Catalog(TreeView tree)
		{
			Tree = tree;
		}

		public TreeView Tree { get; private set; }
	}
}
