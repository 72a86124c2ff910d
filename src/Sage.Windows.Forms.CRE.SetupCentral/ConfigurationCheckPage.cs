/*
 * Shows a wizard page listing the configuration-check warnings that earlier steps stored in the
 * shared WorkingSet. On its one-time pre-activation the page reads an ordered key list and a
 * key-to-text table, and builds one ConfigurationCheckWarning row per key inside the warnings
 * panel. On each later activation it copies the heading and instruction texts from the WorkingSet
 * into the two top labels. Both methods only read the WorkingSet, so the page shows the designer
 * placeholder texts and no rows unless another element has stored those entries first.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Business.Shared;
using Sage.Data;
using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	  public class ConfigurationCheckPage : UIElementsBase
	  {
		    #region Private Fields
		    /// <summary>
		    /// Extender that caps panel widths; InitializeComponent limits the main panel to 550
		    /// pixels.
		    /// </summary>
		    private PanelExtender _panelExtender;
		    private Panel _mainPanel;
		    private Label _warningInstructions;
		    private Panel _warningsPanel;
		    private Label _warningLabel;
		    private System.ComponentModel.IContainer components;
		    #endregion

		    /// <summary>
		    /// Source of the localized page description that the constructor reads.
		    /// </summary>
		    private SetupCentralResources _resources = new SetupCentralResources();

		    /// <summary>
		    /// Constructor for the ConfigurationCheckPage UIElement
		    /// </summary>
		    /// <param name="oWorkingSet">The WorkingSet exposed by the Worker Element</param>
		    public ConfigurationCheckPage(object oWorkingSet) : base(oWorkingSet)
		    {
			      InitializeComponent();
			      this.Description = _resources.GetText("//ConfigurationCheck/Description");
		    }

		    #region Framework Lifetime handlers
		    /// <summary>
		    /// Dispose of any resources used by this UIElement
		    /// </summary>
		    /// <param name="disposing">True to dispose of managed resources</param>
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
		    #endregion

		    #region Designer generated code
		    /// <summary>
		    /// Required method for the Visual Designer support - 
		    /// do not modify the contents of this method with the code editor.
		    /// </summary>
		    private void InitializeComponent()
		    {
			      this.components = new System.ComponentModel.Container();
			      this._mainPanel = new System.Windows.Forms.Panel();
			      this._warningsPanel = new System.Windows.Forms.Panel();
			      this._warningInstructions = new System.Windows.Forms.Label();
			      this._warningLabel = new System.Windows.Forms.Label();
			      this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
			      this._mainPanel.SuspendLayout();
			      this.SuspendLayout();
			      // 
			      // _mainPanel
			      // 
			      this._mainPanel.Controls.Add(this._warningsPanel);
			      this._mainPanel.Controls.Add(this._warningInstructions);
			      this._mainPanel.Controls.Add(this._warningLabel);
			      this._mainPanel.Dock = System.Windows.Forms.DockStyle.Left;
			      this._mainPanel.Location = new System.Drawing.Point(0, 0);
			      this._panelExtender.SetMaxWidth(this._mainPanel, 550);
			      this._mainPanel.Name = "_mainPanel";
			      this._mainPanel.Size = new System.Drawing.Size(544, 392);
			      this._mainPanel.TabIndex = 0;
			      // 
			      // _warningsPanel
			      // 
			      this._warningsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			      this._warningsPanel.Location = new System.Drawing.Point(0, 72);
			      this._panelExtender.SetMaxWidth(this._warningsPanel, -1);
			      this._warningsPanel.Name = "_warningsPanel";
			      this._warningsPanel.Size = new System.Drawing.Size(544, 320);
			      this._warningsPanel.TabIndex = 1;
			      // 
			      // _warningInstructions
			      // 
			      this._warningInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			      this._warningInstructions.Location = new System.Drawing.Point(0, 23);
			      this._warningInstructions.Name = "_warningInstructions";
			      this._warningInstructions.Size = new System.Drawing.Size(544, 49);
			      this._warningInstructions.TabIndex = 0;
			      this._warningInstructions.Text = "Instructions";
			      // 
			      // _warningLabel
			      // 
			      this._warningLabel.Dock = System.Windows.Forms.DockStyle.Top;
			      this._warningLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			      this._warningLabel.Location = new System.Drawing.Point(0, 0);
			      this._warningLabel.Name = "_warningLabel";
			      this._warningLabel.Size = new System.Drawing.Size(544, 23);
			      this._warningLabel.TabIndex = 2;
			      this._warningLabel.Text = "Warning";
			      // 
			      // ConfigurationCheckPage
			      // 
			      this.Controls.Add(this._mainPanel);
			      this.Name = "ConfigurationCheckPage";
			      this.Size = new System.Drawing.Size(544, 392);
			      this._mainPanel.ResumeLayout(false);
			      this.ResumeLayout(false);
		    }
		    #endregion

		    #region Public/Protected Methods

		    /// <summary>
		    /// Shows the warning text and instructions held in the WorkingSet
		    /// when the UIElement is activated.
		    /// </summary>
		    /// <returns>The result of the base activation</returns>
		    public override bool OnElementActivate()
		    {
			      // The labels are refreshed only when the base activation succeeds, and they are
			      // refreshed on every activation, so changed WorkingSet texts appear when the
			      // page is revisited.
			      bool result = base.OnElementActivate();
			      if (result)
			      {
				        WorkingSet ws = WorkingSetReference();
				        // When a key is absent, its label keeps its previous text, which at first
				        // is the designer's "Warning" or "Instructions".
				        if (ws.Contains("ConfigurationCheckWarningErrorText"))
				        {
					          _warningLabel.Text = ws.GetValue("ConfigurationCheckWarningErrorText").ToString();
				        }
				        if (ws.Contains("ConfigurationCheckInstructions"))
				        {
					          _warningInstructions.Text = ws.GetValue("ConfigurationCheckInstructions").ToString();
				        }
			      }
			      return result;
		    }
		    /// <summary>
		    /// Process the available configuration check messages
		    /// </summary>
		    public override bool OnOneTimePreActivate()
		    {
			      WorkingSet ws = this.WorkingSetReference();

			      // Rows are built only when both the ordered keys and the warnings table are
			      // present; if either is missing, the warnings panel stays empty.
			      StringCollection sortedKeys = null;
			      if (ws.Contains("ConfigurationCheckSortedWarningKeys"))
			      {
				        sortedKeys = (StringCollection)ws.GetValue("ConfigurationCheckSortedWarningKeys");
			      }

			      Hashtable warnings = null;
			      if (ws.Contains("ConfigurationCheckWarnings"))
			      {
				        warnings = (Hashtable)ws.GetValue("ConfigurationCheckWarnings");
			      }

			      if(sortedKeys!=null && warnings!=null)
			      {
            // Iterate in reverse to insert controls at top sequentially

            for(int i = sortedKeys.Count - 1;i >= 0;i--)
            {
              // Example: with keys A, B, C the rows are added as C, B, A. Among Top-docked
              // controls, the last one added is laid out first, so A ends up at the top and the
              // rows read in sorted-key order. Each key is the row title, and its table value is
              // the row description.
              string key = sortedKeys[i];
              string warning = warnings[key].ToString();
				          if (warning  != null) 
				          {
					            ConfigurationCheckWarning control = new ConfigurationCheckWarning(key, warning);
					            _warningsPanel.Controls.Add(control);
					            control.Dock = System.Windows.Forms.DockStyle.Top;
					            control.Show();
				          }
			          }
			      }

			      // The base pre-activation runs only after all warning rows have been added.
			      return base.OnOneTimePreActivate();
		    }
		    #endregion
	  }
}
