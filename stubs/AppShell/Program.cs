// Stand-in for the application shell program: opens the content window named on its command line
// over the company data folder given with --data.
//   AppShell.exe --data <company data folder> [content window class]
using System;
using System.Windows.Forms;
using Sage.Data.CRE;

namespace AppShell
{
	public static class Program
	{
		public const string DefaultContentWindow = "Sage.Windows.Forms.CRE.SetupCentral.SetupCentralContentWindow";

		[STAThread]
		public static int Main(string[] args)
		{
			string dataFolder = null;
			string contentWindow = DefaultContentWindow;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length)
				{
					dataFolder = args[++i];
				}
				else
				{
					contentWindow = args[i];
				}
			}
			if (dataFolder == null)
			{
				Console.Error.WriteLine("Usage: AppShell.exe --data <company data folder> [content window class]");
				return 2;
			}
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(System.IO.Path.GetFullPath(dataFolder)));

			Application.EnableVisualStyles();
			ShellContext context = new ShellContext();
			ShellWindow window = context.NewWindow();
			string error = window.OpenContentWindow(contentWindow, null);
			if (error != null)
			{
				window.ShowStatus(error);
				MessageBox.Show(window, error, "AppShell");
			}
			Application.Run(context);
			return 0;
		}
	}

	/// <summary>Runs until the last shell window closes.</summary>
	public class ShellContext : ApplicationContext
	{
		private int _open;

		public ShellWindow NewWindow()
		{
			ShellWindow window = new ShellWindow(this);
			_open++;
			window.FormClosed += delegate
			{
				if (--_open == 0)
				{
					ExitThread();
				}
			};
			window.Show();
			return window;
		}
	}
}
