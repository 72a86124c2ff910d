using System;
using System.Xml;

using Sage.AOF;
using Sage.Business.Shared;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.CRE.Controls;
using Sage.Windows.Forms.CRE.SetupCentral;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// This class is used as part of the conversion setup wizard workflow
    /// for the upgrade of CRE.Begbal.
    /// 
    /// We look for any interfaces configured for beginning balances that are active.
    /// Outside beginning balance mode the original settings of such an interface are cached
    /// in the temporary configuration database so they can be restored later, and the interface
    /// is then activated with the beginning balance settings.
    /// The .Setup() method in this class handles this,<see cref="InitializeInterfaceSettings"/>
    /// </summary>
    public class BBInterfaceSettings : NonUIElementsBase
    {
        #region ElementClass constructor
        private WorkingSet _wSet;
        public BBInterfaceSettings(object workingSet) : base(workingSet) 
        { 
            _wSet = WorkingSetReference();
        }
        #endregion

        #region ElementClass Methods

        /// <summary>
        /// Runs once before the page is first activated.
        /// </summary>
        public override bool OnOneTimePreActivate()
        {
            // If we are in preview mode no need to change interface settings
            if (! (bool)_wSet.GetValue("PreviewMode") )
            {
                // The settings work runs behind a wait dialog; in preview mode nothing is changed.
                WaitProgress.ShowDialog(new WorkerDelegate(InitializeInterfaceSettings),
                       "Establishing interface settings for Beginning Balances");
            }

            return base.OnOneTimePreActivate();
        }

        public override bool OnElementActivate()
        {
            return base.OnElementActivate();
        }
        #endregion

        #region Support Methods

        /// <summary>
        /// Method uses Tasks names to search thru all available xml
        /// fragments for settings of the form,
        /// <InterfaceSettings>
        ///     <BegBal>
        ///         <ActivateInterface Source="AP" Dest="GL" CreateEntries="false" PostingSetting="Manual"/>
        ///     </BegBal>
        /// </InterfaceSettings>
        /// Once we get a valid settings fragment for installed applications we query the Interface
        /// Services object to see if the interface between the source and destination is currently active.
        /// 
        /// If we are not yet in beginning balance mode, the current settings of an active interface
        /// are cached in the temporary configuration database so they can be restored later.
        /// 
        /// An active interface is then activated with the new settings and beginning balance
        /// mode is switched on.
        /// 
        /// <seealso cref="InterfaceSettingsCache"/>
        /// <param name="sender"><see cref="WizardPanel.WizardShape.OneTimeActiveSource"/></param>
        /// <param name="args">
        ///     ArgsIn:
        ///       <see cref="WorkerEventArgs.EventArgsIn"/>
        ///     
        ///     ArgsOut:
        ///       None
        /// </param>
        /// 
        private void InitializeInterfaceSettings(object sender, WorkerEventArgs args)
        {
            // One service instance on the accounting connection serves every lookup and activation
            // in this run.
            AppInterfaceServices interfaceServices = new AppInterfaceServices(SharedStaticHelpers.GetAccountingConnection(_wSet));
            IAppInterface currentInterfaceSettings;
            InterfaceSettingsCache iSettingsCache = null;

            // Straight up reference
            ConfigurationService cService = new ConfigurationService();

            bool updateCache = false;
            bool isInterface = false;

            foreach (string taskName in cService.SetupTasks)
            {
                XmlNode settingsData = cService.GetTaskConfiguration(taskName);

                if (settingsData != null)
                {
                    // The path starts with //, so matching nodes anywhere in the task's fragment
                    // are found, and every match is processed.
                    XmlNodeList nodeList = settingsData.SelectNodes(
                    "//InterfaceSettings/BegBal/ActivateInterface");

                    if (nodeList != null) // Safety net if we are passed rubbish
                    {
                        foreach (XmlNode node in nodeList)
                        {
                            // MoveToContent positions the reader on the ActivateInterface element,
                            // so the indexer reads its attributes.
                            XmlNodeReader configNodeReader = new XmlNodeReader(node);
                            configNodeReader.MoveToContent();

                            // Any failure for one fragment, such as a missing or invalid
                            // CreateEntries or PostingSetting value or a failing service call, is
                            // swallowed, so the remaining fragments and tasks are still processed.
                            try
                            {
                                string sourceApp = configNodeReader["Source"];
                                string destApp = configNodeReader["Dest"];

                                // A fragment is used only when its source application is named and
                                // installed.
                                if (sourceApp != null && sourceApp != String.Empty &&
                                    SharedStaticHelpers.ApplicationInstalled(_wSet, sourceApp))
                                {
                                    // An empty or missing destination is accepted and passed on as
                                    // is; only a named destination must be installed.
                                    if (destApp == null || destApp == String.Empty ||
                                        SharedStaticHelpers.ApplicationInstalled(_wSet, destApp))
                                    {
                                        // XmlConvert accepts only the XML boolean forms such as
                                        // "true", "false", "1" or "0"; other text throws and the
                                        // fragment is skipped.
                                        bool createEntries = XmlConvert.ToBoolean(configNodeReader["CreateEntries"]);

                                        // Enum.Parse is case sensitive here, so the text must
                                        // match a PostingSettingEnum member name exactly, for
                                        // example UpdateAndPost.
                                        PostingSettingEnum postingSetting = (PostingSettingEnum)Enum.Parse(typeof(PostingSettingEnum),
                                        configNodeReader["PostingSetting"]);

                                        isInterface = interfaceServices.GetActiveInterfaceInfo(
                                                            sourceApp,
                                                            destApp,
                                                            out currentInterfaceSettings);

                                        // Originals are cached only while beginning balance mode
                                        // is off; once the mode is set at the end of the run, a
                                        // later run skips the cache, so the stored values stay the
                                        // pre-balance settings.
                                        if (! BBStaticFunctions.GetBeginningBalanceMode(_wSet))
                                        {
                                            if (iSettingsCache == null)
                                            {
                                                // Created lazily, once per run, and only when
                                                // originals may need saving.
                                                iSettingsCache = new InterfaceSettingsCache(SharedStaticHelpers.GetAccountingConnection(_wSet));
                                            }

                                            // Active interface only

                                            if (isInterface)
                                            {
                                                // The cache stores the interface's current values,
                                                // not the values from the fragment, and keys them by
                                                // task name.
                                                iSettingsCache.SaveOriginalInterfaceSettings(
                                                    taskName,
                                                    currentInterfaceSettings.SourceApplication,
                                                    currentInterfaceSettings.DestinationApplication,
                                                    XmlConvert.ToString(currentInterfaceSettings.CreateEntries),
                                                    currentInterfaceSettings.PostingSetting.ToString() );
                                            }
                                        }

                                        if (isInterface)
                                        {
                                            // Activate this interface 
                                            interfaceServices.ActivateInterface(
                                                    sourceApp,
                                                    destApp,
                                                    createEntries,
                                                    postingSetting,
                                                    false);

                                            updateCache = true;
                                            // Reset so a later fragment does not reuse this
                                            // result, although it is reassigned before it is read
                                            // again.
                                            isInterface = false;
                                        }
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                                // Do nothing continue
                            }
                        }
                    }
                }
            }
            
            // Do this if we have activated an interface
            if (updateCache && !BBStaticFunctions.GetBeginningBalanceMode(_wSet))
            {
                // Runs only when at least one interface was activated and the mode is still off,
                // so a run that finds no active interface leaves the mode unchanged.
                BBStaticFunctions.SetBeginningBalancesMode(
                    _wSet,
                    true);
            }
        }
        #endregion
    }
}
