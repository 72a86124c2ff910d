/*
 * Control that builds a list of link labels when it loads. It reads XmlLinkFile through
 * LinkItemXmlNodeList and turns each LinkItem element into a link through the factory and its help
 * provider. It then adds a LinkLabel for each visible item, with the item stored in Tag, stacks
 * the labels and resizes its grandparent to fit. XmlLinkFile and AppShell must be set before Load,
 * since that is when this happens. Clicking a label runs its item against AppShell.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Sage.UI.AppShell;
using Sage.UI.Help;
using Sage.AOF;
using HelpProvider = Sage.UI.Help.HelpProvider;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for TaskLinkListBox.
	/// </summary>
	public class TaskLinkListBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private IAppShell _appShell;
		private string _sXmlLinkFile = "";
		/// <summary>
		/// Stays null when the parameterless constructor is used, so help links then open their own
		/// popup windows.
		/// </summary>
		private HelpProvider _helpProvider;

		private const string DISPLAY_TEXT_CATEGORY = "Display Text";
		private const string INPUT_FILES = "Input Files";
		private const int LINK_LABEL_INDENT = 10;
		private const int LINK_LABEL_VERTICAL_SPACE = 10;
		private const int LINK_LABEL_HEIGHT = 20;
		private const int PARENT_HEADER_HEIGHT = 25;

		public TaskLinkListBox()
		{
			InitializeComponent();
			this.Load += new System.EventHandler(this.TaskLinkListBox_Load);
		}

		public TaskLinkListBox(HelpProvider helpProvider)
		{
			_helpProvider = helpProvider;
			InitializeComponent();
			this.Load += new System.EventHandler(this.TaskLinkListBox_Load);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[Category(INPUT_FILES),
		Description("The filename for the Xml link input file for this TaskLinkListBox.  Must be an embedded resource in the WorkflowPages folder.")]
		public string XmlLinkFile
		{
			get{return _sXmlLinkFile;}
			set{_sXmlLinkFile = value;}
		}

		[Browsable(false)]
		public IAppShell AppShell
		{
			get {return _appShell;}
			set {_appShell = value;}
		}

		#region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			//
			// TaskLinkListBox
			//
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.DockPadding.Left = 12;
			this.DockPadding.Top = 12;
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "TaskLinkListBox";
			this.Size = new System.Drawing.Size(240, 220);
		}
		#endregion

		private void TaskLinkListBox_Load(object sender, System.EventArgs e)
		{
			_LoadLinks();
		}

		private void _LoadLinks()
		{
			try
			{
				LinkItemXmlNodeList linkItemNodeList = new LinkItemXmlNodeList(XmlLinkFile);

				if (linkItemNodeList.Validated)
				{
					XmlNodeList nodeList = linkItemNodeList.NodeList;
					LinkItemFactory factory = new LinkItemFactory(AppShell);

					for (int index = 0; index < nodeList.Count; index++)
					{
						LinkItem linkItem = factory.CreateLinkItem(nodeList[index], _helpProvider);

						if (linkItem != null)
						{
							if (linkItem.Visible ==  true)
							{
								this.Controls.Add(new LinkLabel());
								// Controls.Add appends, so the label just added is the last
								// control.
								LinkLabel currentLinkLabel =  (LinkLabel)this.Controls[this.Controls.Count - 1];
								currentLinkLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
								currentLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
								// This first position uses the node index, gaps from skipped items
								// included; _LayoutTaskLinkListBox replaces it.
								currentLinkLabel.Location = new System.Drawing.Point(LINK_LABEL_INDENT, index * LINK_LABEL_VERTICAL_SPACE);
								currentLinkLabel.Size = new System.Drawing.Size(220, LINK_LABEL_HEIGHT);
								currentLinkLabel.Text = linkItem.Text;
								currentLinkLabel.Cursor = System.Windows.Forms.Cursors.Hand;
								// Tab order follows the node index, so hidden or failed items
								// leave gaps in it.
								currentLinkLabel.TabIndex = index;
								currentLinkLabel.TabStop = true;
								// The click handler reads the item back from Tag to find out which
								// link was clicked.
								currentLinkLabel.Tag = linkItem;
								currentLinkLabel.Click += new System.EventHandler(this.currentLinkLabel_Click);
								// A disabled item still gets a label, shown greyed out.
								currentLinkLabel.Enabled = linkItem.Enabled;
							}
						}
					}

					// Runs once, after every label exists, so the count used for sizing is final.
					_LayoutTaskLinkListBox();
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Validation error on load of: " + XmlLinkFile);
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Exception in _LoadLinks: " + e.Message);
			}
		}

		private void currentLinkLabel_Click(object sender, System.EventArgs e)
		{
			//get the link item stored in the Tag property of the control
			LinkLabel sendingLabel = (LinkLabel)sender;
			LinkItem currentLinkItem = (LinkItem)sendingLabel.Tag;

			if (currentLinkItem is HtmlHelpLinkItem)
			{
				HtmlHelpLinkItem htmlLinkItem = (HtmlHelpLinkItem)currentLinkItem;
				// Taken at the click, after the final layout: the label's own corner on the screen.
				htmlLinkItem.ScreenLocation = sendingLabel.PointToScreen(Point.Empty);
			}

			//execute the link item's execute method
			currentLinkItem.ExecuteLink(_appShell);
		}

		private void _LayoutTaskLinkListBox()
		{
			//resize the task link list control to that all the links fit in it
			ArrayList arrList = _GetLinkLabelControls();

			//resize the parent control container
			if (this.Parent != null)
			{
				if (this.Parent.Parent != null)
				{
					// Only the height changes. For example, 4 labels give 20*4 + 20 + 25 = 125
					// pixels; with no parent or grandparent, nothing is resized.
					this.Parent.Parent.Size = new Size(this.Parent.Parent.Size.Width, LINK_LABEL_HEIGHT*arrList.Count + LINK_LABEL_HEIGHT + PARENT_HEADER_HEIGHT);
				}
			}

			for (int i = 0; i < arrList.Count; i += 1)
			{
				LinkLabel currentLinkLabel = (LinkLabel) arrList[i];
				// Labels are packed by position in the list rather than by node index: label 0 at
				// y=10, label 1 at y=30, label 2 at y=50, which closes the gaps left by skipped
				// items.
				currentLinkLabel.Location = new System.Drawing.Point(LINK_LABEL_INDENT, i*LINK_LABEL_HEIGHT + 10);
			}
		}

		private ArrayList _GetLinkLabelControls()
		{
			//create an array list of only the LinkLabel controls
			ArrayList linkLabelControlsArrayList = new ArrayList();
			for (int i = 0; i < this.Controls.Count; ++i)
			{
				// Only LinkLabels are counted, in the order they were added, so other child
				// controls do not affect sizing or spacing.
				if (this.Controls[i] is LinkLabel)
				{
					linkLabelControlsArrayList.Add(this.Controls[i]);
				}
			}

			return linkLabelControlsArrayList;
		}
	}
}
