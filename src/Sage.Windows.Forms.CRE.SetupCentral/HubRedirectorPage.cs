using System.Windows.Forms;
using System.Resources;

using Sage.Business;
using Sage.Data;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	  /// <summary>
	  /// End-of-flow page with no controls of its own; it only owns an empty designer container.
	  /// </summary>
	  public class HubRedirectorPage : UIElementsBase 
	  {

		    #region Private Fields
		    private System.ComponentModel.Container components = null;

		    #endregion

		    /// <summary>
		    /// Constructor for the HubRedirectorPage UIElement
		    /// </summary>
		    /// <param name="oWorkingSet">The WorkingSet exposed by the Worker Element</param>
		    public HubRedirectorPage(object oWorkingSet) : base(oWorkingSet)
		    {
			      // The designer code creates only the empty components container.
			      InitializeComponent();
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
		    }
		    #endregion
	  }
}
