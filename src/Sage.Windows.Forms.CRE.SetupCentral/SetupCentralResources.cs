using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using Sage.Business.CRE;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// The strings, texts, images, pen and colours of Setup Central. The strings are the embedded
	/// string table, the texts come from SetupCentral.xml in the text folder of the shared
	/// configuration. Images and the pen belong to the instance and go with Dispose.
	/// </summary>
	public class SetupCentralResources : IDisposable
	{
		private static readonly ResourceManager _strings = new ResourceManager(typeof(SetupCentralResources));
		private TextService _textService;
		private Image _moderateCommitmentImage;
		private Image _largeCommitmentImage;
		private Image _completedTaskImage;
		private Image _checklistImage;
		private Pen _dashedLinePen;

		/// <summary>
		/// Returns the string of the string table with the given key.
		/// </summary>
		public string GetString(string key)
		{
			return _strings.GetString(key);
		}

		/// <summary>
		/// Returns the text the XPath selects in the Setup Central text file.
		/// </summary>
		public string GetText(string xpath)
		{
			if (_textService == null)
			{
				_textService = new TextService(Path.Combine(GlobalUtilities.TextServicesPath, "SetupCentral.xml"));
			}
			return _textService.GetText(xpath);
		}

		public Image ModerateCommitmentImage
		{
			get { return LoadImage(ref _moderateCommitmentImage, "ModerateCommitment.png"); }
		}

		public Image LargeCommitmentImage
		{
			get { return LoadImage(ref _largeCommitmentImage, "LargeCommitment.png"); }
		}

		public Image CompletetedTaskImage
		{
			get { return LoadImage(ref _completedTaskImage, "CompletedTask.png"); }
		}

		public Image ChecklistImage
		{
			get { return LoadImage(ref _checklistImage, "Checklist.png"); }
		}

		/// <summary>
		/// A dashed line in the grid colour.
		/// </summary>
		public Pen DashedLinePen
		{
			get
			{
				if (_dashedLinePen == null)
				{
					_dashedLinePen = new Pen(GridLineColor);
					_dashedLinePen.DashStyle = DashStyle.Dash;
				}
				return _dashedLinePen;
			}
		}

		public static Color ForeColor
		{
			get { return Color.FromArgb(130, 115, 100); }
		}

		public static Color GridLineColor
		{
			get { return Color.FromArgb(158, 148, 141); }
		}

		public static Color LinkHoverColor
		{
			get { return Color.FromArgb(126, 163, 0); }
		}

		public static Color LinkDefaultColor
		{
			get { return Color.FromArgb(130, 115, 100); }
		}

		public static Color LinkDisabledColor
		{
			get { return Color.FromArgb(212, 205, 197); }
		}

		public void Dispose()
		{
			foreach (IDisposable item in new IDisposable[] { _moderateCommitmentImage, _largeCommitmentImage, _completedTaskImage, _checklistImage, _dashedLinePen })
			{
				if (item != null)
				{
					item.Dispose();
				}
			}
			_moderateCommitmentImage = _largeCommitmentImage = _completedTaskImage = _checklistImage = null;
			_dashedLinePen = null;
		}

		private static Image LoadImage(ref Image image, string name)
		{
			if (image == null)
			{
				image = Image.FromStream(typeof(SetupCentralResources).Assembly.GetManifestResourceStream("SetupCentral." + name));
			}
			return image;
		}
	}
}
