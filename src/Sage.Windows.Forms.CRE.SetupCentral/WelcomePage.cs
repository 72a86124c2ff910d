using System;
using System.Drawing;
using System.ComponentModel;
using Sage.Windows.Forms.Controls;
using System.Windows.Forms;
using Sage.Business.CRE;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	///<summary>
	/// Summary description for WelcomePage.
	///</summary>
	/// <remarks>
	///		created   : 03/18/2007
	///	</remarks>
	public class WelcomePage : UIElementsBase
	{
		#region Constructors, Destructors and the Dispose method

		/// <summary>
		/// This will instantiate a WelcomePage object 
		/// </summary>
		/// <param name="oWorkingSet">The working set reference.</param>
		public WelcomePage(object oWorkingSet) : base(oWorkingSet)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This control uses the PanelExtender class to handle the scrolling of this panel.  
			// The max width of this control is set so that when the page size of 550 X 224 will be respected.

			// Set the page description from the strings sets
			_welcomeTextBox.Rtf = _resources.GetText("//WelcomePages/WelcomePage/WelcomeText");
			// Description is read by the wizard host to caption the page.
			this.Description = _resources.GetText("//WelcomePages/WelcomePage/Description");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only explicit disposal releases managed members. The finalizer path goes straight to
			// the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// Each page owns its own SetupCentralResources instance, so it is disposed here.
				if (this._resources != null) 
				{
					this._resources.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Private Member Variables

		private System.Windows.Forms.RichTextBox _welcomeTextBox;
		private System.Windows.Forms.Panel _instructionPanel;
		private SetupCentralResources _resources = new SetupCentralResources();
		private Sage.Windows.Forms.Controls.PanelExtender _panelExtender;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Windows Form Designer generated code
		///<summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._welcomeTextBox = new System.Windows.Forms.RichTextBox();
			this._instructionPanel = new System.Windows.Forms.Panel();
			this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
			this._instructionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _welcomeTextBox
			// 
			this._welcomeTextBox.AutoSize = true;
			this._welcomeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._welcomeTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._welcomeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._welcomeTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._welcomeTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this._welcomeTextBox.Location = new System.Drawing.Point(0, 0);
			this._welcomeTextBox.Name = "_welcomeTextBox";
			this._welcomeTextBox.ReadOnly = true;
			this._welcomeTextBox.Size = new System.Drawing.Size(536, 224);
			this._welcomeTextBox.TabIndex = 0;
			this._welcomeTextBox.TabStop = false;
			this._welcomeTextBox.Text = "";
			// 
			// _instructionPanel
			// 
			this._instructionPanel.Controls.Add(this._welcomeTextBox);
			this._instructionPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._instructionPanel.Location = new System.Drawing.Point(0, 0);
			this._panelExtender.SetMaxWidth(this._instructionPanel, 550);
			this._instructionPanel.Name = "_instructionPanel";
			this._instructionPanel.Size = new System.Drawing.Size(536, 224);
			this._instructionPanel.TabIndex = 1;
			// 
			// WelcomePage
			// 
			this.Controls.Add(this._instructionPanel);
			this.Name = "WelcomePage";
			this.Size = new System.Drawing.Size(536, 224);
			this._instructionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
