// Stand-in for the maker's tip icon (Sage.Windows.Forms.CompositeControls.DataEntryTipControl): a small
// round icon marked by its tip type that shows its hover text and, when clicked, opens its help page (a
// page inside the help file folder named by TipWindowFilePath) in a window of its own.
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	public enum DataEntryTipType
	{
		Custom,
		CutAndPaste,
		ImportantInformation,
		ShowMeHow,
		DidYouKnow,
		TaskCompletion,
		FeatureTip
	}

	public class DataEntryTipControl : UserControl
	{
		private readonly ToolTip _toolTip = new ToolTip();
		private DataEntryTipType _tipType;

		public DataEntryTipControl()
		{
			Size = new Size(32, 32);
			Cursor = Cursors.Hand;
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
		}

		public DataEntryTipType TipType
		{
			get { return _tipType; }
			set
			{
				_tipType = value;
				Invalidate();
			}
		}

		/// <summary>The help file (a folder of pages here).</summary>
		public string TipWindowFilePath { get; set; }

		/// <summary>The page inside the help file.</summary>
		public string TipWindowHelpPage { get; set; }

		public void SetHoverTipText(string text)
		{
			_toolTip.SetToolTip(this, text);
		}

		/// <summary>The mark drawn in the icon for a tip type.</summary>
		internal static string Mark(DataEntryTipType type)
		{
			switch (type)
			{
				case DataEntryTipType.CutAndPaste: return "C";
				case DataEntryTipType.ImportantInformation: return "!";
				case DataEntryTipType.ShowMeHow: return "?";
				case DataEntryTipType.TaskCompletion: return "v";
				case DataEntryTipType.Custom: return "*";
				default: return "i";
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int size = Math.Min(Width, Height) - 4;
			Rectangle circle = new Rectangle(2, 2, size, size);
			e.Graphics.FillEllipse(Brushes.SteelBlue, circle);
			TextRenderer.DrawText(e.Graphics, Mark(_tipType), new Font(Font, FontStyle.Bold), circle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!string.IsNullOrEmpty(TipWindowFilePath))
			{
				string page = Path.Combine(TipWindowFilePath, TipWindowHelpPage ?? "");
				Form viewer = new Form();
				viewer.Text = Path.GetFileNameWithoutExtension(page);
				viewer.Size = new Size(480, 360);
				TextBox text = new TextBox();
				text.Multiline = true;
				text.ReadOnly = true;
				text.ScrollBars = ScrollBars.Vertical;
				text.Dock = DockStyle.Fill;
				text.Text = File.Exists(page) ? HtmlText.Read(page) : string.Format("The page {0} was not found.", page);
				viewer.Controls.Add(text);
				viewer.Show(FindForm());
			}
		}
	}

	/// <summary>The readable text of an HTML or XML page: blocks on lines of their own, tags dropped.</summary>
	internal static class HtmlText
	{
		public static string Read(string path)
		{
			string html = File.ReadAllText(path);
			html = Regex.Replace(html, "<(script|style|head)[^>]*>.*?</\\1>|<\\?.*?\\?>|<!--.*?-->", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			html = Regex.Replace(html, "<br[^>]*>|</(p|div|li|tr|h\\d)>", "\r\n", RegexOptions.IgnoreCase);
			html = Regex.Replace(html, "<[^>]+>", "");
			html = Regex.Replace(System.Net.WebUtility.HtmlDecode(html), "[ \\t]*(\\r?\\n[ \\t]*)+", "\r\n");
			return html.Trim();
		}
	}
}
