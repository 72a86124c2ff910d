using System;
using System.Windows.Forms;
using System.Resources;

using Sage.Business;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral 
{
	  /// <summary>
	  /// Establish Chart of Accounts Settings
	  /// </summary>
	  public class EstablishGLAccountFormatElement : NonUIElementsBase 
	  {
		    public EstablishGLAccountFormatElement(object oWorkingSet) : base (oWorkingSet)
		    {
		    }

		    #region Public/Protected Methods

		    /// <summary>
		    /// Applies the industry's account format when the element becomes active.
		    /// </summary>
		    public override bool OnElementActivate()
		    {
			      // The account format comes from the industry's configuration in a new
			      // ConfigurationService.
			      ConfigurationService config = new ConfigurationService();
			      try
			      {
				        config.Industry.ApplyAccountFormat(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
			      }
			      catch (Exception ex)
			      {
				        //If ApplyAccountFormat calls a ServiceProxy which processes the exception, don't throw exception twice
				        Sage.Windows.Forms.CRE.Shared.StandardExceptionHandler formatAccountsException_Handler = new StandardExceptionHandler("Setup Central");
				        // An exception the handler has already reported is swallowed and
				        // activation goes on. Any other exception is wrapped and thrown again,
				        // keeping its message and placing the original as the inner exception.
				        if (!formatAccountsException_Handler.HandleException(ex))
				        {
					          throw new Exception(ex.Message,ex);
				        }
			      }
			      return base.OnElementActivate ();
		    }

		    #endregion
	  }
}
