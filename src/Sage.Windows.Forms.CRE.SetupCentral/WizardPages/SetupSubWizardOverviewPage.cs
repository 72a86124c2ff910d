using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Sage.AOF;

using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.CRE.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for SetupSubWizardOverviewPage.
	/// </summary>
	public class SetupSubWizardOverviewPage : System.Windows.Forms.UserControl, IElement
	{
		private string _sDescription = null;
		private object _oWorkingSetReference = null;
		private bool _bIsDirty = false;
		private bool _bWasActivatedOnce = false;

        private OnScreenTextControl OverviewOnScreenTextControl;
        private OnScreenTextControl ostOverviewText;
        private Panel pnlReqInformation;
        private Button btnReqInfo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;
 
		public SetupSubWizardOverviewPage( Object oWorkingSet )
		{
			//  Save off the working set...
			this.WorkingSetReferenceAsObject = oWorkingSet;

			//  Perform default control intialization...
			this.InitializeComponent();

            // Turns off the border that InitializeComponent set, so the overview text sits flush.
            // This must come after InitializeComponent or the designer value would win.
            this.ostOverviewText.ControlHasBorder = false;
            this.OverviewOnScreenTextControl.SetLeftImage(Sage.Windows.Forms.CompositeControls.DataEntryTipType.TaskCompletion);
		 	
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
                // ostOverviewText is a field, not held in components, so it is disposed by hand
                // here.
                ostOverviewText.Dispose();
				
                if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


        /// <summary>
        /// Returns the textual information widget for the overview page
        /// </summary>
        public Sage.Windows.Forms.CompositeControls.OnScreenTextControl TipControl
        {
            get
            {
                return this.OverviewOnScreenTextControl;
            }
        }

        /// <summary>
        /// Returns the textual information for the overview page...
        /// </summary>
        public Sage.Windows.Forms.CompositeControls.OnScreenTextControl OverviewTextControl
        {
            get
            {
                return this.ostOverviewText;
            }
        }

        /// <summary>
        /// Shows or hides the whole panel containing the Required Information button. Hiding it
        /// lets the docked overview text take its space.
        /// </summary>
        public bool ShowRequiredInformation
        {
            get
            {
                return this.pnlReqInformation.Visible;
            }
            set
            {
                this.pnlReqInformation.Visible = value;
            }
        }

        /// <summary>
        /// Replaces the button caption. An ampersand in the value sets the mnemonic key, as in the
        /// default "&amp;Required Information".
        /// </summary>
        public String AlternateTextForRequiredInformation
        {
            get
            {
                return this.btnReqInfo.Text;
            }
            set
            {
                this.btnReqInfo.Text = value;  
            }
        }

        /// <summary>
        /// Set Overview Text Source...
        /// </summary>
        /// <param name="sFileName">Filename</param>
        public void SetOverviewTextFile(string sFileName)
        {				
            // Only the file name part of the argument is kept. Any directory is dropped and the
            // file is always loaded from GlobalUtilities.TextServicesPath. For example,
            // "C:\x\intro.htm" becomes TextServicesPath + "intro.htm".
            this.ostOverviewText.SetHtmlFileSource(GlobalUtilities.TextServicesPath + Path.GetFileName(sFileName));		
		}

		/// <summary>
/// This method is called when the user press the Required fields button.  This runs the steps task 
/// in the setup central task tree launcher and highlights the select account step...
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void OnClickedRequiredInformation(object sender, System.EventArgs e)
{

    //  Grab the working set...
    WorkingSet wSet = this.WorkingSetReferenceAsObject as WorkingSet;

    // Each step quietly does nothing if a value is missing or of the wrong type. With no working
    // set, no launcher, or no WizTaskID, the click has no effect.
    if ( wSet != null )
    {
        if ( wSet.Contains( "ChecklistTaskLauncher" ) )
        {
            ChecklistTaskLauncher tskLauncher = wSet.GetValue( "ChecklistTaskLauncher" ) as ChecklistTaskLauncher;

            if ( tskLauncher != null )
            {
                if ( wSet.Contains( "WizTaskID" ) )
                {
                    // A WizTaskID entry that is not a string throws an InvalidCastException here.
                    string sWizTaskID = (string)wSet.GetValue( "WizTaskID" );

                    tskLauncher.LaunchChecklist( sWizTaskID );
                }
            }
        }
    }
}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.OverviewOnScreenTextControl = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.ostOverviewText = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.pnlReqInformation = new System.Windows.Forms.Panel();
            this.btnReqInfo = new System.Windows.Forms.Button();
            this.pnlReqInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // OverviewOnScreenTextControl
            // 
            this.OverviewOnScreenTextControl.BrowserMode = false;
            this.OverviewOnScreenTextControl.ControlHasBorder = true;
            this.OverviewOnScreenTextControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OverviewOnScreenTextControl.Font = new System.Drawing.Font("Arial", 8F);
            this.OverviewOnScreenTextControl.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.OverviewOnScreenTextControl.Location = new System.Drawing.Point(0, 328);
            this.OverviewOnScreenTextControl.Name = "OverviewOnScreenTextControl";
            this.OverviewOnScreenTextControl.RightImageWidth = 192;
            this.OverviewOnScreenTextControl.ShowLeftImage = true;
            this.OverviewOnScreenTextControl.ShowRightImage = false;
            this.OverviewOnScreenTextControl.ShowTitle = true;
            this.OverviewOnScreenTextControl.Size = new System.Drawing.Size(500, 72);
            this.OverviewOnScreenTextControl.StaticTextSource = null;
            this.OverviewOnScreenTextControl.TabIndex = 5;
            this.OverviewOnScreenTextControl.TabStop = false;
            this.OverviewOnScreenTextControl.TextSourceColection = null;
            // 
            // ostOverviewText
            // 
            this.ostOverviewText.BrowserMode = false;
            this.ostOverviewText.ControlHasBorder = true;
            this.ostOverviewText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ostOverviewText.Font = new System.Drawing.Font("Arial", 8F);
            this.ostOverviewText.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostOverviewText.Location = new System.Drawing.Point(0, 0);
            this.ostOverviewText.Name = "ostOverviewText";
            this.ostOverviewText.RightImageWidth = 192;
            this.ostOverviewText.ShowLeftImage = false;
            this.ostOverviewText.ShowRightImage = false;
            this.ostOverviewText.ShowTitle = false;
            this.ostOverviewText.Size = new System.Drawing.Size(500, 272);
            this.ostOverviewText.StaticTextSource = null;
            this.ostOverviewText.TabIndex = 6;
            this.ostOverviewText.TabStop = false;
            this.ostOverviewText.TextSourceColection = null;
            // 
            // pnlReqInformation
            // 
            this.pnlReqInformation.Controls.Add(this.btnReqInfo);
            this.pnlReqInformation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlReqInformation.Location = new System.Drawing.Point(0, 272);
            this.pnlReqInformation.Name = "pnlReqInformation";
            this.pnlReqInformation.Size = new System.Drawing.Size(500, 56);
            this.pnlReqInformation.TabIndex = 7;
            // 
            // btnReqInfo
            // 
            this.btnReqInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnReqInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnReqInfo.Location = new System.Drawing.Point(0, 16);
            this.btnReqInfo.Name = "btnReqInfo";
            this.btnReqInfo.Size = new System.Drawing.Size(120, 28);
            this.btnReqInfo.TabIndex = 0;
            this.btnReqInfo.Text = "&Required Information";
            this.btnReqInfo.Click += new System.EventHandler(this.OnClickedRequiredInformation);
            // 
            // SetupSubWizardOverviewPage
            // 
            this.Controls.Add(this.ostOverviewText);
            this.Controls.Add(this.pnlReqInformation);
            this.Controls.Add(this.OverviewOnScreenTextControl);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "SetupSubWizardOverviewPage";
            this.Size = new System.Drawing.Size(500, 400);
            this.pnlReqInformation.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Sagebrush Business Language Portfolio #21: IElement Implementation

		/// <summary>
		/// Called by the client-side framework to retrieve a description of the
		/// element for display in the Navigator.
		/// 
		/// The Navigator element will be on the right side of the Content window. 
		/// The framework should call Element::GetDescription() when the client 
		/// application activates the element and when the client application 
		/// updates the contents of the Content window. 
		/// </summary>
		/// <returns>
		/// A string describing the element for display in the Navigator.
		/// </returns>
		public string Description
		{
			// No default is built here, unlike the completion page. This returns null until a
			// description is set.
			get
			{
				return _sDescription;
			}

			set
			{
				_sDescription = value;
			}
		}

		/// <summary>
		/// Called by the client-side framework to determine if the element is a 
		/// display element or a tree element.  A tree element represents a
		/// broad concept (e.g. check register, invoices, sales orders) and is 
		/// followed by two or more display elements.
		/// </summary>
		public bool IsDisplayElement
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Set to true by the framework when the framework has activated the form 
		/// managed by the element at least once. 
		/// </summary>
		public bool WasActivatedOnce
		{

			set
			{
				_bWasActivatedOnce = value;
			}

			get
			{
				return _bWasActivatedOnce;
			}
		}

		/// <summary>
		/// Called by the client-side framework to deactivate the element.
		/// The framework should call Element::Deactivate() when a different element
		/// has been activated. 
		/// </summary>
		/// <param name="eDirection"></param>
		/// <returns></returns>
		public bool Deactivate(ElementDeactivationDirection eDirection)
		{
			return true;
		}


		/// <summary>
		/// Called by the client-side framework to activate the element.
		/// The framework should call Element::Activate() when the element
		/// is activated by the client application. 
		/// </summary>
		/// <returns>Returns true if the element activated successfully; otherwise false.
		/// If Element::Activate() returns false, the provider suppresses the
		/// activation of the element. </returns>
		public bool Activate()
		{
            // The button is re-enabled and given focus on every activation, so keyboard users land
            // on it at once.
            btnReqInfo.Enabled = true;

			// The page is shown first, as a hidden control cannot take the focus.
			this.Visible = true;
            btnReqInfo.Focus();

			return true;
		}


		/// <summary>
		/// Called by the client-side framework to get/set a reference to the
		/// WorkingSet.
		/// The framework calls Element.SetWorkingSetReference() to ensure that 
		/// the Element has a reference to the WorkingSet.  The framework passes 
		/// a reference to an IElement object.
		/// 
		/// The element can call WorkingSet.GetElementValue to retrieve values from 
		/// the working set. 
		/// </summary>
		/// <returns></returns>
		public object WorkingSetReferenceAsObject
		{
			set
			{
				_oWorkingSetReference = value;
			}

			get
			{
				return _oWorkingSetReference;
			}
		}

		
		/// <summary>
		/// Called by the client-side framework to get request one-time initialization.
		/// The framework should call Element.OneTimeInitialization() after it
		/// has called Element.SetWorkingSetReference() for every element managed by
		/// the provider. 
		/// </summary>
		/// <returns></returns>
		public bool OneTimeInitialization()
		{
			return true;
		}

		/// <summary>
		/// Called by the client-side framework to request one-time initialization.
		/// The framework should call Element.OneTimePreActive() after it has
		/// activated the element for the first time, but before it reads the values 
		/// from the WorkingSet. 
		/// </summary>
		/// <returns></returns>
		public bool OneTimePreActivate()
		{
			return true;
		}

		/// <summary>
		/// Called by the client-side framework to request final deactivation.
		/// The framework should call Element.OneTimePreActive() after the element
		/// has been deactivated.
		/// </summary>
		/// <returns></returns>
		public bool FinalDeactivate()
		{
			return true;
		}

		/// <summary>
		/// Determines if the form contains modified data...
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return _bIsDirty;
			}

			set
			{
				_bIsDirty = value;
			}
		}
		#endregion

	}
}
