/*
 * Builds a small user control that a single docked feature-tip control fills, then points that tip
 * at a page of the Setup Central general help file and gives it hover text. The constructor
 * creates the child control first and configures it second.
 */
using System.IO;
using System.Windows.Forms;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Summary description for CutCopyPasteInfoControl.
	/// </summary>
	public class CutCopyPasteInfoControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string COPYPASTEHOVERTEXT = "Click for information on how to use the cut, copy, and paste feature.";
		private string COPYPASTEHTM = "GeneralInfo\\CutCopyPasteInfo.htm";
		private Sage.Windows.Forms.CompositeControls.DataEntryTipControl cutCopyPasteTip;
		public CutCopyPasteInfoControl()
		{
			InitializeComponent();
			// SetText must run after InitializeComponent, because it writes to cutCopyPasteTip,
			// which stays null until InitializeComponent creates it.
			SetText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
          components.Dispose();
				}
			}
      base.Dispose( disposing );
    }

		#region Component Designer generated code
    private void InitializeComponent()
    {
			this.cutCopyPasteTip = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this.SuspendLayout();
			// 
			// cutCopyPasteTip
			// 
			this.cutCopyPasteTip.BackColor = System.Drawing.SystemColors.Window;
			this.cutCopyPasteTip.Cursor = System.Windows.Forms.Cursors.Default;
			this.cutCopyPasteTip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cutCopyPasteTip.Location = new System.Drawing.Point(0, 0);
			this.cutCopyPasteTip.Name = "cutCopyPasteTip";
			this.cutCopyPasteTip.Size = new System.Drawing.Size(32, 32);
			this.cutCopyPasteTip.TabIndex = 0;
			this.cutCopyPasteTip.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.FeatureTip;
			this.cutCopyPasteTip.TipWindowFilePath = null;
			this.cutCopyPasteTip.TipWindowHelpPage = null;
			// 
			// CutCopyPasteInfoControl
			// 
			this.Controls.Add(this.cutCopyPasteTip);
			this.Name = "CutCopyPasteInfoControl";
			this.Size = new System.Drawing.Size(32, 32);
			this.ResumeLayout(false);

		}
		#endregion

		private void SetText()
		{
			// The designer leaves the tip's file path and help page null, so they are only filled
			// in here at run time, from the supporting files folder and the shared help file name.
			string path = System.IO.Path.Combine( ConfigurationService.SetupCentralSupportingFilesFolder, SharedStaticHelpers.SETUPCENTRALGENERALCHM );
			cutCopyPasteTip.TipWindowFilePath = path;
			cutCopyPasteTip.TipWindowHelpPage = COPYPASTEHTM;
            cutCopyPasteTip.SetHoverTipText(COPYPASTEHOVERTEXT);
        }
	}
}
