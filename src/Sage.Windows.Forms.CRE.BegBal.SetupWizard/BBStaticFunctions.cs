/*
 * Reads and writes the boolean "BeginningBalancesMode" setting in the "GeneralSettings" section.
 * The setting lives in the data folder settings store of the ConfigurationService held in the
 * working set.
 */
using System;
using Sage.AOF;
using Sage.Business.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    public class BBStaticFunctions
    {
        /// <summary>
        /// Returns false when the working set has no "ConfigurationService" entry or that entry is
        /// not a ConfigurationService.
        /// </summary>
        public static bool GetBeginningBalanceMode(WorkingSet wSet)
        {
            bool bMode = false;

            if (wSet.Contains("ConfigurationService"))
            {
                ConfigurationService cfgSvc = wSet.GetValue("ConfigurationService") as ConfigurationService;
                if (cfgSvc != null)
                {
                    bMode = cfgSvc.DataFolderSettings.DataStore.GetBooleanValue("GeneralSettings", "BeginningBalancesMode");
                }
            }
            return bMode;
        }

        /// <summary>
        /// Silently does nothing when no usable ConfigurationService is in the working set.
        /// </summary>
        public static void SetBeginningBalancesMode(WorkingSet wSet, bool bMode)
        {
            if (wSet.Contains("ConfigurationService"))
            {
                ConfigurationService cfgSvc = wSet.GetValue("ConfigurationService") as ConfigurationService;
                if (cfgSvc != null)
                {
                    cfgSvc.DataFolderSettings.DataStore.SetValue("GeneralSettings", "BeginningBalancesMode", bMode);
                }
            }
        }
    }
}
