/*
 * Builds a radio-button list of industries from the configuration's industry table and shows a
 * picture for the checked industry. When the user leaves the page, it writes the checked
 * industry's id back to the configuration. OnOneTimeInitialization creates one radio per row,
 * loads that row's picture from its reference XML file, and stores it in a table keyed by the
 * radio itself. The CheckedChanged handler and OnElementDeactivate both work from the radios built
 * there, so they depend on that initialization having run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	///<summary>
	/// IndustrySelectionPage
	///</summary>
	/// <remarks>
	///		created   : 05/05/2007
	/// </remarks>
	public class IndustrySelectionPage : UIElementsBase
	{
		#region Constructors, Destructors and the Dispose method

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="oWorkingSet">The working set reference.</param>
		public IndustrySelectionPage(object oWorkingSet) : base(oWorkingSet)
		{  
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			// Owned by the designer container, so disposing components also disposes this
			// list.
			_images = new ImageList(this.components);

			_informationTip.SetLeftImage(DataEntryTipType.DidYouKnow);

			// Set the page description from the strings sets
			this.Description = _resources.GetText("//IndustryInformationPage/Description");

			// The designer puts resource keys into the label and tip text, so these lookups must
			// come after InitializeComponent; the tip text also has its custom tokens replaced.
			_instructionsLabel.Text = _resources.GetText(_instructionsLabel.Text);
			_informationTip.StaticTextSource = GlobalUtilities.ReplaceCustomTokens(_resources.GetText(_informationTip.StaticTextSource));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing the container also releases the image list and panel extender registered
			// with it; the resource set belongs to this page and is released here too.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				if (this._resources != null) 
				{
					this._resources.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Private Member Variables

		private SetupCentralResources _resources = new SetupCentralResources();
		private System.Windows.Forms.ImageList _images;
		private Sage.Windows.Forms.Controls.PanelExtender _panelExtender;
		private System.Windows.Forms.Panel _mainPanel;
		private System.Windows.Forms.Panel _industrySelectionPanel;
		private System.Windows.Forms.PictureBox _industryImagePictureBox;
		private Sage.Windows.Forms.CompositeControls.OnScreenTextControl _informationTip;
		private System.Windows.Forms.Label _instructionsLabel;
		private System.ComponentModel.IContainer components;
		private ConfigurationService _config = new ConfigurationService();
		/// <summary>
		/// Maps each radio button to the Image loaded for its industry; a radio whose file gave no
		/// image has no entry.
		/// </summary>
		private Hashtable _imagesByIndustry = new Hashtable();

		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
			this._mainPanel = new System.Windows.Forms.Panel();
			this._instructionsLabel = new System.Windows.Forms.Label();
			this._industryImagePictureBox = new System.Windows.Forms.PictureBox();
			this._industrySelectionPanel = new System.Windows.Forms.Panel();
			this._informationTip = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
			this._mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainPanel
			// 
			this._mainPanel.AutoScroll = true;
			this._mainPanel.Controls.Add(this._instructionsLabel);
			this._mainPanel.Controls.Add(this._industryImagePictureBox);
			this._mainPanel.Controls.Add(this._industrySelectionPanel);
			this._mainPanel.Controls.Add(this._informationTip);
			this._mainPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._mainPanel.Location = new System.Drawing.Point(0, 0);
			this._panelExtender.SetMaxWidth(this._mainPanel, -1);
			this._mainPanel.Name = "_mainPanel";
			this._mainPanel.Size = new System.Drawing.Size(550, 464);
			this._mainPanel.TabIndex = 0;
			// 
			// _instructionsLabel
			// 
			this._instructionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._instructionsLabel.Location = new System.Drawing.Point(0, 0);
			this._instructionsLabel.Name = "_instructionsLabel";
			this._instructionsLabel.Size = new System.Drawing.Size(546, 48);
			this._instructionsLabel.TabIndex = 3;
			this._instructionsLabel.Text = "//IndustryInformationPage/Instructions";
			// 
			// _industryImagePictureBox
			// 
			this._industryImagePictureBox.Location = new System.Drawing.Point(256, 56);
			this._industryImagePictureBox.Name = "_industryImagePictureBox";
			this._industryImagePictureBox.Size = new System.Drawing.Size(216, 168);
			this._industryImagePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this._industryImagePictureBox.TabIndex = 1;
			this._industryImagePictureBox.TabStop = false;
			// 
			// _industrySelectionPanel
			// 
			this._industrySelectionPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this._industrySelectionPanel.Location = new System.Drawing.Point(0, 48);
			this._panelExtender.SetMaxWidth(this._industrySelectionPanel, -1);
			this._industrySelectionPanel.Name = "_industrySelectionPanel";
			this._industrySelectionPanel.Size = new System.Drawing.Size(256, 296);
			this._industrySelectionPanel.TabIndex = 0;
			// 
			// _informationTip
			// 
			this._informationTip.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._informationTip.BrowserMode = false;
			this._informationTip.ControlHasBorder = true;
			this._informationTip.Font = new System.Drawing.Font("Arial", 8F);
			this._informationTip.InfoTipTitle = "<Informational Tip Title Goes Here>";
			this._informationTip.Location = new System.Drawing.Point(8, 360);
			this._informationTip.Name = "_informationTip";
			this._informationTip.RightImageWidth = 192;
			this._informationTip.ShowLeftImage = true;
			this._informationTip.ShowRightImage = false;
			this._informationTip.ShowTitle = true;
			this._informationTip.Size = new System.Drawing.Size(528, 104);
			this._informationTip.StaticTextSource = "//IndustryInformationPage/InformationTip";
			this._informationTip.TabIndex = 2;
			this._informationTip.TextSourceColection = null;
			// 
			// IndustrySelectionPage
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._mainPanel);
			this.Name = "IndustrySelectionPage";
			this.Size = new System.Drawing.Size(552, 464);
			this._mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary> Called to initialize the element once after instantiation.</summary>
		public override bool OnOneTimeInitialization()
		{
			DataTable dtIndustries = _config.Industry.Industries;

			// Walks the view from last index to first. With Dock set to Top, the last-added radio
			// takes the top edge, so row 0, added last, shows first, which matches its TabIndex of
			// 0.
			for(int x = dtIndustries.Rows.Count -1; x >= 0; x--)
			{
				// Index x is resolved through DefaultView, so the view's sort order decides which
				// row each radio shows.
				DataRow row = dtIndustries.DefaultView[x].Row;
				if(row != null)
				{
					RadioButton radio = new RadioButton();
					radio.Text = row["IndustryName"].ToString();
					radio.Tag = row["IndustryId"];
					radio.CheckedChanged += new EventHandler(IndustryRadio_CheckedChanged);
					this._industrySelectionPanel.Controls.Add(radio);
					radio.Dock = DockStyle.Top;
					radio.TabStop = true;
					radio.TabIndex = x;
					radio.Show();

					// Gives null when the file is missing or has no Image element; that radio then
					// just gets no map entry.
					Image image = LoadImageFromConfigFile(Path.Combine(IndustryConfiguration.ReferenceFilesBasePath, row["IndustryFile"].ToString()));
					if(image != null)
					{
						this._images.Images.Add(image);
						_imagesByIndustry[radio] = image;
					}
					// Checking row 0 only after its image is stored lets the CheckedChanged it
					// raises find and show that picture.
					if(x == 0)
					{
						radio.Checked = true;
					}

				}				
			}

			// Height needed without scrolling: label 48 plus tip 104 plus a 16-pixel margin is
			// 168, and each radio adds its height, so three radios 24 high give 240. The page
			// height and scroll minimum are only raised, never lowered.
			int neededMemHeight = this._instructionsLabel.Height + _informationTip.Height + 16;
			foreach(Control c in _industrySelectionPanel.Controls)
			{
				neededMemHeight = neededMemHeight + c.Height;
			}
			if(neededMemHeight > this.Height)
			{
				this.Height = neededMemHeight;
			}

			if(neededMemHeight > this.AutoScrollMinSize.Height)
			{
				this.AutoScrollMinSize = new Size(this.AutoScrollMinSize.Width, neededMemHeight);
			}

			return base.OnOneTimeInitialization();
		}

		/// <summary>
		/// Called by PageManager when the user navigates off this workingset.
		/// Returns true to allow, or false to prevent deactivation.
		/// </summary>
		/// <param name="eDirection">See ElementDeactivationDirection.</param>
		/// <returns>
		/// See IElement.Deactivate().
		/// </returns>
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			// Stores the Tag (IndustryId) of the first checked radio; if none is checked,
			// SelectedIndustry keeps its earlier value. This override never blocks leaving; the
			// result comes from the base call.
			foreach(Control control in _industrySelectionPanel.Controls)
			{
				if(control is RadioButton && ((RadioButton)control).Checked)
				{
					_config.Industry.SelectedIndustry = control.Tag.ToString();
					break;
				}
			}

			return base.OnElementDeactivate (eDirection);
		}

		private void IndustryRadio_CheckedChanged(object sender, EventArgs e)
		{
			// The Hashtable indexer yields null for a radio with no stored image, which hides the
			// picture box.
			Object image = _imagesByIndustry[sender];
			if(image != null)
			{
				_industryImagePictureBox.Image = (Image)image;
				_industryImagePictureBox.Visible = true;
			}
			else
			{
				_industryImagePictureBox.Visible = false;
				_industryImagePictureBox.Image = null;
			}
		}

		/// <summary>
		/// Returns null when the file is absent or has no Image element. Otherwise it takes the
		/// first Image element anywhere in the document and re-reads its XML with a fresh reader
		/// positioned on that element. It decodes that element's BinHex text into a 100000-byte
		/// buffer and builds the image from the buffer. With XmlResolver null, external references
		/// in the file are not resolved.
		/// </summary>
		private static Image LoadImageFromConfigFile(string strFileSpec)
		{
			Image retVal = null;
			if(File.Exists(strFileSpec))
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(strFileSpec);
				XmlNode nodeImage = doc.SelectSingleNode("//Image");

				if(nodeImage != null)
				{
					XmlTextReader reader = new XmlTextReader(nodeImage.OuterXml, System.Xml.XmlNodeType.Element, null);
					while(reader.Name != "Image") reader.Read();   // Get to the Image element.
					byte[] Buff = new Byte[100000]; 
					reader.ReadBinHex(Buff, 0, 100000); 						
					MemoryStream stream = new MemoryStream(Buff);
					retVal = System.Drawing.Image.FromStream(stream);
				}
			}
			return retVal;
		}
	}
}
