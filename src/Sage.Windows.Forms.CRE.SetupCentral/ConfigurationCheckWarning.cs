/*
 * A fixed-height row control that pairs a bold title, docked left at 152 pixels wide, with a
 * description label that fills the remaining width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	  public class ConfigurationCheckWarning : UserControl
	  {
		    private Label _warningTitle;
		    private Label _warningDescription;
		    private Container components = null;

		    /// <summary>
		    /// ConfigurationCheckWarning default constructor
		    /// </summary>
		    public ConfigurationCheckWarning()
		    {
			      InitializeComponent();
		    }

		    /// <summary>
		    /// ConfigurationCheckWarning constructor for a populated control.
		    /// </summary>
		    /// <param name="title">Title of the warning</param>
		    /// <param name="description">Description of the warning</param>
		    public ConfigurationCheckWarning(string title, string description)
		    {
			      // These assignments replace the designer placeholders "Title" and "Description";
			      // the default constructor keeps the placeholders.
			      InitializeComponent();
			      this.Title = title;
			      this.Description = description;
		    }

		    protected override void Dispose(bool disposing)
		    {
			      if (disposing)
			      {
				        if (components != null)
				        {
					          components.Dispose();
				        }
			      }
			      base.Dispose (disposing);
		    }

		    /// <summary>
		    /// Required method for the Visual Designer support - 
		    /// do not modify the contents of this method with the code editor.
		    /// </summary>
		    private void InitializeComponent()
		    {
			      this._warningTitle = new System.Windows.Forms.Label();
			      this._warningDescription = new System.Windows.Forms.Label();
			      this.SuspendLayout();
			      // 
			      // _warningTitle
			      // 
			      this._warningTitle.Dock = System.Windows.Forms.DockStyle.Left;
			      this._warningTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			      this._warningTitle.Location = new System.Drawing.Point(0, 0);
			      this._warningTitle.Name = "_warningTitle";
			      this._warningTitle.Size = new System.Drawing.Size(152, 56);
			      this._warningTitle.TabIndex = 0;
			      this._warningTitle.Text = "Title";
			      this._warningTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			      // 
			      // _warningDescription
			      // 
			      this._warningDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			      this._warningDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			      this._warningDescription.Location = new System.Drawing.Point(152, 0);
			      this._warningDescription.Name = "_warningDescription";
			      this._warningDescription.Size = new System.Drawing.Size(352, 56);
			      this._warningDescription.TabIndex = 1;
			      this._warningDescription.Text = "Description";
			      this._warningDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			      // 
			      // ConfigurationCheckWarning
			      // 
			      this.Controls.Add(this._warningDescription);
			      this.Controls.Add(this._warningTitle);
			      this.Name = "ConfigurationCheckWarning";
			      this.Size = new System.Drawing.Size(504, 56);
			      this.ResumeLayout(false);

		    }

		    /// <summary>
		    /// The property stores nothing itself: reads and writes go straight to the title
		    /// label's text, so a change shows at once.
		    /// </summary>
		    public string Title
		    {
			      get { return _warningTitle.Text;}
			      set {_warningTitle.Text = value;}
		    }

		    /// <summary>
		    /// The property stores nothing itself and works straight on the description label's
		    /// text.
		    /// </summary>
		    public string Description
		    {
			      get { return _warningDescription.Text;}
			      set {_warningDescription.Text = value;}
		    }
	  }
}
