// Stand-in for the shell's help viewer (Sage.UI.Help): shows one topic of a local help file.
// A help file here is a well-formed (X)HTML file; a topic is the element whose id or name is the keyword.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Sage.UI.Help
{
	/// <summary>A topic read from a help file: its heading and its text.</summary>
	public class HelpTopic
	{
		public HelpTopic(string url, string keyword)
		{
			string path = url;
			if (url.Contains("://"))
			{
				path = new Uri(url).LocalPath;
			}
			else if (url.Contains("#"))
			{
				path = url.Substring(0, url.IndexOf('#'));
			}
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(path, settings))
			{
				doc.Load(reader);
			}
			XmlElement topic = null;
			foreach (XmlElement element in doc.GetElementsByTagName("*"))
			{
				if (string.Equals(element.GetAttribute("id"), keyword, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(element.GetAttribute("name"), keyword, StringComparison.OrdinalIgnoreCase))
				{
					topic = element;
					break;
				}
			}
			if (topic == null)
			{
				throw new ArgumentException(string.Format("Help topic '{0}' was not found in {1}.", keyword, path));
			}
			XmlNode heading = topic.SelectSingleNode(".//*[local-name()='h1' or local-name()='h2' or local-name()='h3']");
			Title = heading != null ? Clean(heading.InnerText) : (topic.HasAttribute("title") ? topic.GetAttribute("title") : keyword);
			if (heading != null)
			{
				heading.ParentNode.RemoveChild(heading);
			}
			Text = Clean(topic.InnerText);
		}

		public string Title { get; private set; }

		public string Text { get; private set; }

		private static string Clean(string text)
		{
			return Regex.Replace(text, "\\s+", " ").Trim();
		}
	}

	/// <summary>A small borderless window at a screen point showing a help topic; it closes when left.</summary>
	public class PopupHelpWindow : Form
	{
		public PopupHelpWindow(Point screenLocation, string url, string keyword)
		{
			HelpTopic topic = new HelpTopic(url, keyword);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = screenLocation;
			BackColor = SystemColors.Info;
			AutoScroll = true;
			Text = topic.Title;
			Label title = AddText("TopicTitle", topic.Title, new Font(Font, FontStyle.Bold), 6);
			Label text = AddText("TopicText", topic.Text, Font, title.Bottom + 4);
			ClientSize = new Size(310, Math.Min(text.Bottom + 6, 240));
			Deactivate += delegate { Close(); };
		}

		private Label AddText(string name, string text, Font font, int top)
		{
			Label label = new Label();
			label.Name = name;
			label.Font = font;
			label.Text = text;
			label.Location = new Point(6, top);
			label.Size = TextRenderer.MeasureText(text, font, new Size(280, 0), TextFormatFlags.WordBreak);
			label.Click += delegate { Close(); };
			Controls.Add(label);
			return label;
		}
	}

	/// <summary>The shell's help viewer: shows a topic in a window of its own.</summary>
	public class HelpProvider
	{
		public Form ShowHelpPage(Control owner, string url, string keyword)
		{
			HelpTopic topic = new HelpTopic(url, keyword);
			Form viewer = new Form();
			viewer.Text = topic.Title;
			viewer.Size = new Size(480, 360);
			TextBox text = new TextBox();
			text.Name = "TopicText";
			text.Multiline = true;
			text.ReadOnly = true;
			text.ScrollBars = ScrollBars.Vertical;
			text.Dock = DockStyle.Fill;
			text.Text = topic.Text;
			viewer.Controls.Add(text);
			Form ownerForm = owner == null ? null : owner.FindForm();
			if (ownerForm != null)
			{
				viewer.Owner = ownerForm;
			}
			viewer.Show();
			return viewer;
		}
	}
}
