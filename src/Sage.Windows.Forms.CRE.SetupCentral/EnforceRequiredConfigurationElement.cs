/*
 * Forces settings the user cannot choose, once, before the element first activates. It switches
 * off batch totals and changes cash accounting to accrual. When the application with abbreviation
 * "PR" is installed, it also disables the PRS and PRM named files. The company settings are
 * written before the named-file changes, and the base pre-activation runs last.
 */
using System.Windows.Forms;
using System.Resources;

using Sage.Data;
using Sage.Data.AOF;
using Sage.Business;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CRE.Shared;
using Sage.Windows.Forms.Controls.WizardComponent;

namespace Sage.Windows.Forms.CRE.SetupCentral 
{
	  /// <summary>
	  /// Force settings that the user does not have control over.
	  /// </summary>
	  public class EnforceRequiredConfigurationElement : NonUIElementsBase 
	  {
		    public EnforceRequiredConfigurationElement(object oWorkingSet) : base (oWorkingSet)
		    {
		    }
		    #region Public/Protected Methods
		    /// <summary>
		    /// Set required configuration.
		    /// </summary>
		    public override bool OnOneTimePreActivate() 
		    {
			      ConfigureCompanyInfo();
			      ConfigureNamedFiles();
			      return base.OnOneTimePreActivate();
		    }
		    #endregion

		    #region Private Methods
		    /// <summary>
		    /// Turns off batch totals and switches cash accounting to accrual.
		    /// </summary>
		    private void ConfigureCompanyInfo()
		    {
			      // The company record is saved even when neither value changed; an accrual method
			      // is left unchanged.
			      CompanyInfoServices cs = new CompanyInfoServices(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
			      ICompanyInfo ci = cs.GetCompanyInfo();
			      ci.BatchTotal = false;
			      if (ci.AccountingMethod == AccountingMethodEnum.Cash)
			      {
				        ci.AccountingMethod = AccountingMethodEnum.Accrual;
			      }
			      cs.SaveCompanyInfo(ci);
		    }

		    /// <summary>
		    /// Disable the named payroll files PRS and PRM
		    /// </summary>
		    private void ConfigureNamedFiles()
		    {
			      // AppIsInstalled caches its answer in a static table, so later checks for "PR"
			      // make no service call. Each file is disabled only when it is currently named;
			      // an unnamed file gets no call.
			      if (ConfigurationCheckUtilities.AppIsInstalled("PR"))
			      {
				        if (ConfigurationCheckUtilities.FileIsNamed("PRS"))
				        {
					          ConfigurationCheckUtilities.EnableNamedFile(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()),"PRS", false);
				        }
				        if (ConfigurationCheckUtilities.FileIsNamed("PRM"))
				        {
					          ConfigurationCheckUtilities.EnableNamedFile(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()),"PRM", false);
				        }
			      }
		    }
		    #endregion
	  }
}
