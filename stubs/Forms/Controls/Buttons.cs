// Stand-in for the maker's text and button controls (Sage.Windows.Forms.Controls): a rich text box that
// offers Copy and Print on right-click, and the large "target" button of the wizard pages.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	public class RichTextBoxWithPrint : RichTextBox
	{
		private bool _provideContextMenu;

		/// <summary>Whether right-click offers Copy and Print.</summary>
		public bool ProvideContextMenu
		{
			get { return _provideContextMenu; }
			set
			{
				_provideContextMenu = value;
				ContextMenu = value ? new ContextMenu(new MenuItem[] { new MenuItem("&Copy", delegate { Copy(); }), new MenuItem("&Print...", delegate { Print(); }) }) : null;
			}
		}

		/// <summary>Prints the text, page after page, on the printer the user picks.</summary>
		public void Print()
		{
			PrintDocument document = new PrintDocument();
			int printed = 0;
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				int chars, lines;
				string rest = Text.Substring(printed);
				e.Graphics.MeasureString(rest, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
				e.Graphics.DrawString(rest, Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
				printed += chars;
				e.HasMorePages = printed < Text.Length;
			};
			PrintDialog dialog = new PrintDialog();
			dialog.Document = document;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				document.Print();
			}
		}
	}

	/// <summary>A flat button that shows the hand cursor over its whole area.</summary>
	public class SuperTargetButton : Button
	{
		public SuperTargetButton()
		{
			FlatStyle = FlatStyle.Flat;
			Cursor = Cursors.Hand;
		}
	}
}
