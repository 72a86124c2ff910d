using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.AOF;

using Sage.Business.CRE.SetupCentral;

using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.CommonLayoutControls;

namespace Sage.Windows.Forms.CRE.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for SetupSubWizardCompletionPage.
	/// </summary>
	public class SetupSubWizardCompletionPage : System.Windows.Forms.UserControl, IElement
	{
		/// <summary>
		/// Cached Navigator description. Null or empty means it is rebuilt from
		/// SubWizardApplication on the next read of Description.
		/// </summary>
		private string _sDescription = null;
		private object _oWorkingSetReference = null;
		private bool _bIsDirty = false;
		private bool _bWasActivatedOnce = false;

        private string _subWizardApplication = null;
        private string _completionText = null;
        private string _incompletionText = null;

        private bool _bSetupCompleted = false;

        private System.Windows.Forms.Label CompletionTextLabel;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl CompletionOnScreenTextControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// The working set is stored before InitializeComponent runs, so it is already set by the
		/// time the designer controls exist.
		/// </summary>
		public SetupSubWizardCompletionPage(object oWorkingSet)
		{
			//  Save off the working set...
			this.WorkingSetReferenceAsObject = oWorkingSet;

			//  Perform default control intialization...
			this.InitializeComponent();
            this.CompletionOnScreenTextControl.SetLeftImage(Sage.Windows.Forms.CompositeControls.DataEntryTipType.TaskCompletion);
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetupSubWizardCompletionPage));
            this.CompletionTextLabel = new System.Windows.Forms.Label();
            this.CompletionOnScreenTextControl = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.SuspendLayout();
            // 
            // CompletionTextLabel
            // 
            this.CompletionTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CompletionTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CompletionTextLabel.Location = new System.Drawing.Point(8, 8);
            this.CompletionTextLabel.Name = "CompletionTextLabel";
            this.CompletionTextLabel.Size = new System.Drawing.Size(480, 288);
            this.CompletionTextLabel.TabIndex = 0;
            // 
            // CompletionOnScreenTextControl
            // 
            this.CompletionOnScreenTextControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CompletionOnScreenTextControl.BrowserMode = false;
            this.CompletionOnScreenTextControl.Font = new System.Drawing.Font("Arial", 8F);
            this.CompletionOnScreenTextControl.InfoTipTitle = "Tip";
            this.CompletionOnScreenTextControl.Location = new System.Drawing.Point(8, 304);
            this.CompletionOnScreenTextControl.Name = "CompletionOnScreenTextControl";
            this.CompletionOnScreenTextControl.RightImageWidth = 192;
            this.CompletionOnScreenTextControl.ShowLeftImage = true;
            this.CompletionOnScreenTextControl.ShowRightImage = false;
            this.CompletionOnScreenTextControl.ShowTitle = true;
            this.CompletionOnScreenTextControl.Size = new System.Drawing.Size(480, 88);
            this.CompletionOnScreenTextControl.StaticTextSource = null;
            this.CompletionOnScreenTextControl.TabIndex = 1;
            this.CompletionOnScreenTextControl.TextSourceColection = null;
            // 
            // SetupSubWizardCompletionPage
            // 
            this.Controls.Add(this.CompletionOnScreenTextControl);
            this.Controls.Add(this.CompletionTextLabel);
            this.Name = "SetupSubWizardCompletionPage";
            this.Size = new System.Drawing.Size(500, 400);
            this.ResumeLayout(false);

        }
		#region Setup Central Implementation
		/// <summary>
		/// Gets/sets the application (UK name) that is setting up...  Ie.  Payroll System, GL System, etc...
		/// </summary>
		public string SubWizardApplication
		{
			get 
			{
				// A null application name is stored as an empty string, so the getter never
				// returns null and the Description text can always be built from it.
				if ( _subWizardApplication == null )
				{
					_subWizardApplication = "";
				}

				return _subWizardApplication;
			}

			set
			{
				// Clearing the cached description makes Description rebuild its text from the new
				// application name. For example, "Payroll System" gives "Payroll System setup is
				// complete.".
				_sDescription = null;

				_subWizardApplication = value;
			}
		}

		/// <summary>
		/// Gets/sets the text that is displayed when the setup is complete
		/// </summary>
        public string CompletionText
		{
			get 
			{
				// A null value is stored as an empty string, so the label is never given a null
				// Text.
				if ( _completionText == null )
				{
					_completionText = "";
				}

				return _completionText;
			}

			set
			{
				_completionText = value;
			}
		}

		/// <summary>
		/// Gets/sets the incomplete setup txt that is to be displayed...
		/// </summary>
        public string IncompletionText
		{
			get 
			{
				if ( _incompletionText == null )
				{
					_incompletionText = "";
				}

				return _incompletionText;
			}

			set
			{
				_incompletionText = value;
			}
		}

		/// <summary>
		/// Gets/sets whether or not the setup process is completed...
		/// </summary>
		public bool SetupComplete
		{
			set
			{
				_bSetupCompleted = value;

				// The label text changes at once when completion state changes. The page does not
				// need to be reactivated for the new text to show.
				this.UpdateCompletionText();
			}

			get
			{
				return _bSetupCompleted;
			}
		}

		public Sage.Windows.Forms.CompositeControls.OnScreenTextControl TipControl
		{
			get
			{
				return CompletionOnScreenTextControl;
			}
		}

		#endregion

		#region Private helpers...

		/// <summary>
		/// Shows CompletionText when SetupComplete is true and IncompletionText when it is false.
		/// Both getters return an empty string rather than null.
		/// </summary>
		private void UpdateCompletionText()
		{
			if ( this.SetupComplete )
			{
				CompletionTextLabel.Text = this.CompletionText;				
			}
			else
			{	
				CompletionTextLabel.Text = this.IncompletionText;				
			}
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
			get
			{
				// An empty description set by a caller is treated like null and replaced by the
				// default built from the application name.
				if ( _sDescription == null || _sDescription.Length == 0 )
				{
					_sDescription = this.SubWizardApplication + " setup is complete.";
				}
			
				// The description is only shown once setup has completed. Until then the Navigator
				// gets an empty string, even if a description was set.
				if ( this.SetupComplete )
				{
					return _sDescription;
				}
				else
				{
					return "";
				}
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
			// Refreshes the label from the current completion state each time the page is
			// activated, in case the texts were set after SetupComplete.
			if ( CompletionTextLabel != null )
			{
				this.UpdateCompletionText();
			}
			
			this.Visible = true;
		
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
