// Stand-in for the maker's settings coordinator (Sage.Windows.Forms.Controls.Elements): keeps the user's
// layout of the grids registered with it (their column widths) in a per-user file named by its bucket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Sage.Windows.Forms.Controls.Elements
{
	public class SettingsCoordinator
	{
		private readonly Dictionary<string, DataGridView> _grids = new Dictionary<string, DataGridView>();

		/// <summary>Names the settings file; set it before registering grids.</summary>
		public string BucketName { get; set; }

		// The file the bucket is kept in, in the user's local application data.
		private string FileName
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage", "Settings", BucketName + ".xml"); }
		}

		/// <summary>Keeps the grid's layout under the name and gives it the layout saved before.</summary>
		public void Register(string name, DataGridView grid)
		{
			_grids[name] = grid;
			if (!File.Exists(FileName))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(FileName);
			foreach (XmlElement saved in doc.SelectNodes("/Settings/Grid[@Name='" + name + "']/Column"))
			{
				DataGridViewColumn column = grid.Columns[saved.GetAttribute("Name")];
				if (column != null)
				{
					column.Width = XmlConvert.ToInt32(saved.GetAttribute("Width"));
				}
			}
		}

		/// <summary>Writes the layout of every registered grid to the bucket's file (none registered: kept as it is).</summary>
		public void SaveSettings()
		{
			if (_grids.Count == 0)
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("Settings"));
			foreach (KeyValuePair<string, DataGridView> grid in _grids)
			{
				XmlElement node = (XmlElement)root.AppendChild(doc.CreateElement("Grid"));
				node.SetAttribute("Name", grid.Key);
				foreach (DataGridViewColumn column in grid.Value.Columns)
				{
					XmlElement saved = (XmlElement)node.AppendChild(doc.CreateElement("Column"));
					saved.SetAttribute("Name", column.Name);
					saved.SetAttribute("Width", XmlConvert.ToString(column.Width));
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			doc.Save(FileName);
		}
	}
}
