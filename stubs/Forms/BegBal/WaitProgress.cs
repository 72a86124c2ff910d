// Stand-in for the maker's wait window (Sage.Windows.Forms.CRE.Controls.WaitProgress): a modal window with a
// message and a running bar that runs a worker method on a background thread and closes when it returns.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Sage.Business.Shared;

namespace Sage.Windows.Forms.CRE.Controls
{
	/// <summary>A method WaitProgress runs off the UI thread.</summary>
	public delegate void WorkerDelegate(object sender, WorkerEventArgs args);

	public static class WaitProgress
	{
		/// <summary>Shows the message until the worker has run; an exception of the worker is thrown on here.</summary>
		public static void ShowDialog(WorkerDelegate worker, string message)
		{
			Exception failure = null;
			using (Form form = new Form())
			{
				form.Text = message;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.ControlBox = false;
				form.StartPosition = FormStartPosition.CenterScreen;
				form.ClientSize = new Size(360, 80);
				Label label = new Label();
				label.Text = message;
				label.SetBounds(12, 12, 336, 30);
				ProgressBar bar = new ProgressBar();
				bar.Style = ProgressBarStyle.Marquee;
				bar.SetBounds(12, 46, 336, 18);
				form.Controls.AddRange(new Control[] { label, bar });
				form.Shown += delegate
				{
					Thread thread = new Thread(delegate()
					{
						try
						{
							worker(form, new WorkerEventArgs(null));
						}
						catch (Exception e)
						{
							failure = e;
						}
						form.BeginInvoke(new MethodInvoker(form.Close));
					});
					thread.IsBackground = true;
					thread.Start();
				};
				form.ShowDialog(Form.ActiveForm);
			}
			if (failure != null)
			{
				throw failure;
			}
		}
	}
}
