// Stand-in for the maker's on-screen text panel (Sage.Windows.Forms.CompositeControls.OnScreenTextControl):
// a tip icon on the left, an optional title and a read-only text (static text, RTF, or the readable text
// of an HTML/XML page) that offers Copy and Print on right-click.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.CompositeControls
{
	public class OnScreenTextControl : UserControl
	{
		private readonly DataEntryTipControl _leftImage = new DataEntryTipControl();
		private readonly Panel _rightImage = new Panel();
		private readonly Label _title = new Label();
		private readonly RichTextBoxWithPrint _text = new RichTextBoxWithPrint();
		private string _staticTextSource;
		private StringCollection _textSource;

		public OnScreenTextControl()
		{
			_text.Dock = DockStyle.Fill;
			_text.ReadOnly = true;
			_text.BorderStyle = BorderStyle.None;
			_text.ProvideContextMenu = true;
			_title.Dock = DockStyle.Top;
			_title.Height = 20;
			_title.Font = new Font(Font, FontStyle.Bold);
			_leftImage.Dock = DockStyle.Left;
			_rightImage.Dock = DockStyle.Right;
			_rightImage.Visible = false;
			Controls.Add(_text);
			Controls.Add(_title);
			Controls.Add(_rightImage);
			Controls.Add(_leftImage);
		}

		/// <summary>True while the text shows a page (see SetHtmlFileSource).</summary>
		public bool BrowserMode { get; set; }

		public bool ControlHasBorder
		{
			get { return BorderStyle != BorderStyle.None; }
			set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
		}

		public string InfoTipTitle
		{
			get { return _title.Text; }
			set { _title.Text = value; }
		}

		public bool ShowTitle
		{
			get { return _title.Visible; }
			set { _title.Visible = value; }
		}

		public bool ShowLeftImage
		{
			get { return _leftImage.Visible; }
			set { _leftImage.Visible = value; }
		}

		public bool ShowRightImage
		{
			get { return _rightImage.Visible; }
			set { _rightImage.Visible = value; }
		}

		public int RightImageWidth
		{
			get { return _rightImage.Width; }
			set { _rightImage.Width = value; }
		}

		/// <summary>The text shown (RTF when it starts with {\rtf).</summary>
		public string StaticTextSource
		{
			get { return _staticTextSource; }
			set
			{
				_staticTextSource = value;
				ShowText(value);
			}
		}

		/// <summary>Lines of text shown one under the other.</summary>
		public StringCollection TextSourceColection
		{
			get { return _textSource; }
			set
			{
				_textSource = value;
				if (value != null)
				{
					string[] lines = new string[value.Count];
					value.CopyTo(lines, 0);
					ShowText(string.Join(Environment.NewLine, lines));
				}
			}
		}

		public void SetLeftImage(DataEntryTipType type)
		{
			_leftImage.TipType = type;
		}

		/// <summary>Shows the page at the path or file URL (about:blank shows nothing).</summary>
		public void SetHtmlFileSource(string path)
		{
			BrowserMode = true;
			if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				path = new Uri(path).LocalPath;
			}
			ShowText(path.StartsWith("about:", StringComparison.OrdinalIgnoreCase) ? "" : HtmlText.Read(path));
		}

		private void ShowText(string text)
		{
			if (text != null && text.StartsWith("{\\rtf"))
			{
				_text.Rtf = text;
			}
			else
			{
				_text.Text = text ?? "";
			}
		}
	}
}
