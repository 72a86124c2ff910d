/*
 * Wizard page that lists the settings chosen for the user, above a fixed note on how to print
 * them. The constructor asks the base class for the working set it was given and keeps it. Each
 * activation reads an application abbreviation from that set. When one is found, the text area
 * switches to browser mode and loads the file that the creator returns for that abbreviation.
 * Activation then passes to the base class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.AOF;

using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.CRE.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for SetupSubWizardDefaultSettingsPage.
	/// </summary>
    public class SetupSubWizardDefaultSettingsPage : UIElementsBase
    {
        private System.Windows.Forms.Label PredeterminedSettingsIntroLabel;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostDefaultOverridesDisplay;
        /// <summary>
        /// Set once in the constructor and read on every activation.
        /// </summary>
        private Sage.AOF.WorkingSet _wSet;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblPrintInstruction;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetupSubWizardDefaultSettingsPage(Object oWorkingSet) : base(oWorkingSet)
		{
            _wSet = this.WorkingSetReference();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                ostDefaultOverridesDisplay.Dispose();
				
                if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        private void InitializeComponent()
        {
            this.PredeterminedSettingsIntroLabel = new System.Windows.Forms.Label();
            this.ostDefaultOverridesDisplay = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.lblPrintInstruction = new System.Windows.Forms.Label();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // PredeterminedSettingsIntroLabel
            // 
            this.PredeterminedSettingsIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.PredeterminedSettingsIntroLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PredeterminedSettingsIntroLabel.Location = new System.Drawing.Point(0, 0);
            this.PredeterminedSettingsIntroLabel.Name = "PredeterminedSettingsIntroLabel";
            this.PredeterminedSettingsIntroLabel.Size = new System.Drawing.Size(536, 40);
            this.PredeterminedSettingsIntroLabel.TabIndex = 0;
            this.PredeterminedSettingsIntroLabel.Text = "The following settings have been determined for you.  You can change these settin" +
                "gs at any time after you have completed your setup.";
            // 
            // ostDefaultOverridesDisplay
            // 
            this.ostDefaultOverridesDisplay.BrowserMode = false;
            this.ostDefaultOverridesDisplay.ControlHasBorder = true;
            this.ostDefaultOverridesDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ostDefaultOverridesDisplay.Font = new System.Drawing.Font("Arial", 8F);
            this.ostDefaultOverridesDisplay.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostDefaultOverridesDisplay.Location = new System.Drawing.Point(0, 40);
            this.ostDefaultOverridesDisplay.Name = "ostDefaultOverridesDisplay";
            this.ostDefaultOverridesDisplay.RightImageWidth = 192;
            this.ostDefaultOverridesDisplay.ShowLeftImage = false;
            this.ostDefaultOverridesDisplay.ShowRightImage = false;
            this.ostDefaultOverridesDisplay.ShowTitle = false;
            this.ostDefaultOverridesDisplay.Size = new System.Drawing.Size(536, 344);
            this.ostDefaultOverridesDisplay.StaticTextSource = null;
            this.ostDefaultOverridesDisplay.TabIndex = 1;
            this.ostDefaultOverridesDisplay.TextSourceColection = null;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.lblPrintInstruction);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 384);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(536, 88);
            this.pnlButtons.TabIndex = 2;
            // 
            // lblPrintInstruction
            // 
            this.lblPrintInstruction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPrintInstruction.Location = new System.Drawing.Point(0, 0);
            this.lblPrintInstruction.Name = "lblPrintInstruction";
            this.lblPrintInstruction.Size = new System.Drawing.Size(536, 88);
            this.lblPrintInstruction.TabIndex = 0;
            this.lblPrintInstruction.Text = "To print a copy of these default settings, right-click in the above area and sele" +
                "ct Print from the menu.";
            this.lblPrintInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SetupSubWizardDefaultSettingsPage
            // 
            this.Controls.Add(this.ostDefaultOverridesDisplay);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.PredeterminedSettingsIntroLabel);
            this.Name = "SetupSubWizardDefaultSettingsPage";
            this.Size = new System.Drawing.Size(536, 472);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Wizard Override Methods

        public override bool OnElementActivate()
        {
            this.Visible = true;

            // see what abbreviation we have *if any
            string abbrString = (string)_wSet.GetValue("PredetrminedSettingsApplicationAbbr");
            // A null abbreviation leaves the display as the designer set it, not in browser mode.
            if (abbrString != null)
            {
                Sage.Business.CRE.SetupCentral.DefaultOverridesXmlCreator xmlCreator = new Sage.Business.CRE.SetupCentral.DefaultOverridesXmlCreator();
                // Browser mode is switched on before the HTML file source is given.
                ostDefaultOverridesDisplay.BrowserMode = true;
                ostDefaultOverridesDisplay.SetHtmlFileSource(xmlCreator.GetAbbreviationSpecificXmlFile(abbrString));
            }

            // The base class result decides whether the activation succeeds.
            return base.OnElementActivate();
        }

        #endregion
    }
}
