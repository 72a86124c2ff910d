using System;
using System.Collections;
using System.Data;
using System.Xml;
using Microsoft.Win32;
using Sage.AOF;
using Sage.Business.CRE.SetupCentral;
using Sage.Data.CRE;
using Sage.Data.CRE.Connect;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    /// <summary>
    /// Some Setup Central helper functions.
    /// </summary>
    public sealed class SharedStaticHelpers
    {
        // Constants used by supporting helper methods
        public const string SETUPCENTRALGENERALCHM = "SetupCentralGeneralInfo.chm";
        public const string SOLVINORREGISTRYKEY = "Software\\Solvinor\\{0}";
        public const string INTERFACEWARNINGSREGKEY = "InterfaceWarnings";

        #region public static methods
        public static void InvokeProviderTask(WorkingSet wSet, string sProviderFile, string sTaskID,
            bool bSupressWarning)
        {
            IAppShell pAppShell = wSet.GetValue(SharedWorkingSetKeys.AppShellKey) as IAppShell;
            if (pAppShell != null)
            {
                IMessageTypeDescriptor pEDesc = new MessageTypeDescriptor(bSupressWarning ? "EXECUTE_TASK" : tsAppShellMessages.EXECUTE_TASK_FROM_PROVIDER);
                // With suppression on, the task XML is rebuilt from the provider file and task ID.
                // Otherwise the shell runs the task that the provider file names for the task ID.
                pEDesc.ExtendedXml = bSupressWarning ? AppendSupressSetupWarningInfo(wSet, sProviderFile, sTaskID) :
                    string.Format("<TaskInfo Provider=\"{0}\" TaskID=\"{1}\"/>", sProviderFile, sTaskID);
                // Nothing happens when the working set holds no app shell, so the caller gets no
                // sign that the task was not launched.
                pAppShell.LocalMessageBoard.SendMessage(pEDesc.Xml, null);
            }
        }

        public static void InvokeTaskFromXml(WorkingSet wSet, string sTaskXml, bool bSupressWarning)
        {
            IAppShell pAppShell = wSet.GetValue(SharedWorkingSetKeys.AppShellKey) as IAppShell;
            if (pAppShell != null)
            {
                IMessageTypeDescriptor pEDesc = new MessageTypeDescriptor("EXECUTE_TASK");
                // A null provider file makes AppendSupressSetupWarningInfo parse sTaskXml as the
                // task XML itself.
                pEDesc.ExtendedXml = bSupressWarning ? AppendSupressSetupWarningInfo(wSet, null, sTaskXml) :
                    sTaskXml;
                pAppShell.LocalMessageBoard.SendMessage(pEDesc.Xml, null);
            }
        }
        
        public static string GetTaskXML(WorkingSet wSet, string sTaskKey)
        {
            ReportTaskRetriever pReportTaskRetriever = null;
            // The retriever is built once from the tasks XML file and cached in the working set,
            // so later calls reuse it.
            if (!wSet.Contains("ReportTaskRetrieverObject"))
            {
                // With neither a cached retriever nor a tasks file name, the method returns null.
                if (wSet.Contains("ReportTasksXmlFile"))
                {
                    string sTasksXmlFileName = (string)wSet.GetValue("ReportTasksXmlFile");
                    pReportTaskRetriever = new ReportTaskRetriever(sTasksXmlFileName);
                    wSet.SetValue("ReportTaskRetrieverObject", pReportTaskRetriever);
                }
            }
            else
            {
                pReportTaskRetriever = wSet.GetValue("ReportTaskRetrieverObject") as
                    ReportTaskRetriever;
            }

            if (pReportTaskRetriever != null)
            {
                return pReportTaskRetriever.GetTaskXml(sTaskKey);
            }

            return null;
        }
        
        public static string GetTaskID(string strTaskXml)
        {
            string sReturnVal = "";
            XmlDocument pXmlDoc = new XmlDocument();
            // A null resolver stops external entities and DTDs from being fetched while the XML
            // loads.
            pXmlDoc.XmlResolver = null;
            pXmlDoc.LoadXml(strTaskXml);
            // Only the first TaskInfo element anywhere in the document is used. Without one, the
            // result is an empty string.
            XmlNode pNode = pXmlDoc.SelectSingleNode("//TaskInfo");
            if (pNode != null)
            {
                XmlNodeReader pNodeReader = new XmlNodeReader(pNode);
                pNodeReader.MoveToContent();
                // Gives null when TaskInfo has no ID attribute.
                sReturnVal = pNodeReader["ID"];
            }
            return sReturnVal;
        }

        // Loads task from string of XML to create task and determine if the task has
        //     security rights for a given user or have the option to show in task launcher.
        public static bool CanLaunchTask(WorkingSet wSet, string sTaskXml)
        {
            IAppShell pAppShell = wSet.GetValue(SharedWorkingSetKeys.AppShellKey) as IAppShell;
            if (pAppShell != null)
            {
                TaskReferenceFactory pTaskRefFactory = new TaskReferenceFactory();
                pTaskRefFactory.Initialize(pAppShell);
                ITask pTask = pTaskRefFactory.CreateTask(sTaskXml);
                // A task can launch only when it is both visible and enabled for the current user.
                return (pTask.Visible && pTask.Enabled);
            }
            return false;
        }
        
        public static string AppendSupressSetupWarningInfo(WorkingSet wSet, string sProviderFile, string sTask)
        {
            IAppShell pAppShell = wSet.GetValue(SharedWorkingSetKeys.AppShellKey) as IAppShell;
            XmlDocument pXmlDoc = new XmlDocument();
            pXmlDoc.XmlResolver = null;
            if (pAppShell != null)
            {
                TaskReferenceFactory pTaskRefFactory = new TaskReferenceFactory();
                pTaskRefFactory.Initialize(pAppShell);
                // With a provider file, the full task XML is fetched by product name, provider
                // file and task ID. Without one, sTask must already be the task XML.
                pXmlDoc.LoadXml(sProviderFile == null ?
                                sTask : pTaskRefFactory.GetTaskXml("Sage 300 Construction and Real Estate", sProviderFile,
                                                                   sTask));
                // This path is relative to the document, so TaskElement must be the root element,
                // or nothing is changed.
                XmlNode pTaskNode = pXmlDoc.SelectSingleNode("TaskElement/TaskInfo");
                if (pTaskNode != null)
                {
                    XmlAttribute pTaskAttr = pTaskNode.Attributes["CallContext"];
                    if (pTaskAttr == null)
                    {
                        pTaskAttr = pXmlDoc.CreateAttribute("CallContext");
                        pTaskNode.Attributes.Append(pTaskAttr);
                    }
                    // Existing attributes are overwritten and missing ones are added, so calling
                    // this twice gives the same XML.
                    pTaskAttr.Value = "SuppressSetupWarning";
                    pTaskAttr = pTaskNode.Attributes["Reinitialize"];
                    if (pTaskAttr == null)
                    {
                        pTaskAttr = pXmlDoc.CreateAttribute("Reinitialize");
                        pTaskNode.Attributes.Append(pTaskAttr);
                    }
                    pTaskAttr.Value = "true";
                }
            }
            // Without an app shell nothing is loaded and an empty string is returned.
            return pXmlDoc.OuterXml;
        }

        /// <summary>
        /// Given an application abbreviation, determines if that application is installed in the current data folder.
        /// </summary>
        /// <returns>True if installed, otherwise False</returns>
        public static bool ApplicationInstalled(WorkingSet wSet, string sAbbreviation)
        {
            bool bReturnVal = false;
            if (wSet != null)
            {
                ServiceProxy pServiceProxy = null;
                if (wSet.Contains("ServiceProxy"))
                {
                    pServiceProxy = wSet.GetValue("ServiceProxy") as ServiceProxy;
                }
                else
                {
                    // The first call creates a proxy for the current accounting connection and
                    // caches it for later helpers.
                    pServiceProxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo());
                    wSet.SetValue("ServiceProxy", pServiceProxy);
                }
                if (pServiceProxy != null)
                {                
                    Hashtable pParamTable = new Hashtable();                    
                    pParamTable["@abbr"] = sAbbreviation;

                    string[] aKeys = { "ApplicationInstalled" };

                    Hashtable pReturnTable =  pServiceProxy.ExecuteAndReturn("DataFolderConfigurationService:ApplicationInstalled",
                        pParamTable, aKeys);

                    // The service returns 1 for installed. Any other number means not installed.
                    bReturnVal = (1 == Convert.ToInt16(pReturnTable[aKeys[0]]));
                }
            }

            return bReturnVal;
        }

        /// <summary>
        /// Returns True if provided file name is present in the current data folder.
        /// </summary>
        public static bool FileExists(WorkingSet ws, string sFileName, string sExtension)
        {
            // Unlike ApplicationInstalled, no proxy is created here, so false is returned until
            // one has been cached in the working set.
            if (ws != null && ws.Contains("ServiceProxy"))
            {
                ServiceProxy pServiceProxy = (ServiceProxy)ws.GetValue("ServiceProxy");
                if (pServiceProxy != null)
                {
                    Hashtable pParamTable = new Hashtable();
                    pParamTable.Add("@filename", sFileName);
                    pParamTable.Add("@extension", sExtension);
                    string[] aKeys = { "FileExists" };
                    Hashtable pReturnTable = pServiceProxy.ExecuteAndReturn("DataFolderConfigurationService:FileExists",
                                                                            pParamTable, aKeys);
                    // Equals(true) is true only for a boxed boolean true. A missing result throws.
                    return pReturnTable[aKeys[0]].Equals(true);
                }
            }
            return false;
        }
               
        /// <summary>
        /// Returns the accounting connection
        /// </summary>
        public static AccountingConnectionInfo GetAccountingConnection(WorkingSet workingSet)
        {
            AccountingConnectionInfo accountingConnection = null;
            if (workingSet.Contains(SharedWorkingSetKeys.AccountingConnectionKey))
            {
                //cast this to a AccountingConnectionInfo object
                accountingConnection = (AccountingConnectionInfo)workingSet.GetValue(SharedWorkingSetKeys.AccountingConnectionKey);
            }
            return accountingConnection;
        }

        /// <summary>
        /// For Connect we want to release any locks held by accounting.  Technically this should not be needed, if the connect service is reset
        /// by the time this reload happens.  However it seems to need it on immediate reboot after config and with a reset connect service.
        /// </summary>
        public static void FlushAllAccountingConnections()
        {
            // Every pooled connection is tried, so one failing cast or reset does not stop the
            // others.
            foreach (IDbConnection cn in ConnectionPool.GetConnections())
            {
                try
                {
                    if (((tsDbConnection)cn).Transactional is ICacheCoherencyControl)
                    {
                        ((ICacheCoherencyControl)((tsDbConnection)cn).Transactional).Reset();
                    }
                }
                catch (Exception)
                {
                    //ignore all exceptions on generic flush, we don't really care if this fails.
                }
            }
        }

        /// <summary>
        /// Retrieves a string from AppDataServices/config.xml
        /// </summary>
        public static string GetConfigurationString(WorkingSet ws, string sPath, string sKey)
        {
            string sValue = "";
            // Returns an empty string when there is no configuration service.
            if (ws != null && ws.Contains("ConfigurationService"))
            {
                ConfigurationService pConfigurationService = (ConfigurationService)ws.GetValue("ConfigurationService");
                sValue = pConfigurationService.DataFolderSettings.DataStore.GetValue(sPath, sKey);
            }
            return sValue;
        }

        /// <summary>
        /// Sets a string value in AppDataServices/config.xml
        /// </summary>
        public static void SetConfigurationString(WorkingSet ws, string sPath, string sKey, string sValue)
        {
            if (ws != null && ws.Contains("ConfigurationService"))
            {
                ConfigurationService pConfigurationService = 
                                      (ConfigurationService)ws.GetValue("ConfigurationService");
                pConfigurationService.DataFolderSettings.DataStore.SetValue(sPath, sKey, sValue);
            }
        }

        /// <summary>
        /// Retrieves a boolean from AppDataServices/config.xml
        /// </summary>
        public static bool GetConfigurationBoolean(WorkingSet ws, string sPath, string sKey)
        {
            bool bValue = false;
            // Defaults to false when there is no configuration service.
            if (ws != null && ws.Contains("ConfigurationService"))
            {
                ConfigurationService pConfigurationService = (ConfigurationService)ws.GetValue("ConfigurationService");
                bValue = pConfigurationService.DataFolderSettings.DataStore.GetBooleanValue(sPath, sKey);
            }
            return bValue;
        }

        /// <summary>
        /// Sets a boolean value in AppDataServices/config.xml
        /// </summary>
        public static void SetConfigurationBoolean(WorkingSet ws, string sPath, string sKey, bool bValue)
        {
            if (ws != null && ws.Contains("ConfigurationService"))
            {
                ConfigurationService pConfigurationService = (ConfigurationService)ws.GetValue("ConfigurationService");
                pConfigurationService.DataFolderSettings.DataStore.SetValue(sPath, sKey, bValue);
            }
        }
                
        /// <summary>
        /// De-compresses and returns an htm from a compiled chm file.
        /// </summary>
        /// <param name="wSet">WorkingSet object</param>
        /// <param name="sChmFileName">name of the chm file containing the htm</param>
        /// <param name="sFileName">htm file you want to retrieve from the chm</param>
        /// <returns>string that contains the full url path for the specified htm file</returns>
        public static string GetPathFromChm(WorkingSet wSet, string sChmFileName, string sFileName)
        {
            string sAppShellInstanceID = GetAppShellInstanceID(wSet);
            // Builds an MSITStore URL into the chm's proxy page. The page reads the app shell ID
            // and the page name from the fragment.
            return string.Format("mk:@MSITStore:{0}\\{1}::/CustomDescriptionProxy.htm#APPSHELLINSTANCEID={2}#PageName={3}",
                ConfigurationService.SetupCentralSupportingFilesFolder,
                sChmFileName, sAppShellInstanceID, sFileName);
        }
        
        /// <summary>
        /// Builds a url for use with the CustomDescriptionProxy and the Browser control
        /// </summary>
        /// <param name="wSet">WorkingSet object</param>
        /// <param name="sFileName">name of the htm file you want to retrieve</param>
        /// <returns>string that contains the full url path for the specified htm file</returns>
        public static string GetPageUrlWithoutPath(WorkingSet wSet, string sFileName)
        {
            string sAppShellInstanceID = GetAppShellInstanceID(wSet);
            // Same fragment as GetPathFromChm but with no chm path, for pages loaded relative to
            // the browser's current location.
            return string.Format("CustomDescriptionProxy.htm#APPSHELLINSTANCEID={0}#PageName={1}", sAppShellInstanceID, sFileName);
        }
        
        /// <summary>
        /// retrieves the AppShellID from the WorkingSet
        /// </summary>
        /// <param name="wSet">WorkingSet object</param>
        /// <returns>string that contains the applications AppShell ID</returns>
        public static string GetAppShellInstanceID(WorkingSet wSet)
        {
            if (wSet.Contains(SharedWorkingSetKeys.AppShellKey))
            {
                IAppShell pAppShell = (IAppShell)wSet.GetValue(SharedWorkingSetKeys.AppShellKey);
                if (pAppShell != null)
                {
                    return pAppShell.ID;
                }
            }
            // Returns null when the working set has no app shell, which then appears as an empty
            // ID in the URLs above.
            return null;
        }

		/// <summary>
		/// Disables any warning messages that occur when launching printing exported subtabs
		/// </summary>
		/// <param name="sAppAbbr">The application's abbreviation</param>
		/// <returns>The original value of the InterfaceWarnings registry key</returns>
		public static string DisableInterfaceWarning(string sAppAbbr)
		{
			// When the value did not exist, "NO" is returned so that a later restore writes "NO"
			// explicitly.
			string sOriginalValue = "NO";
			// CreateSubKey opens the key, or creates it if it is missing, under the current user.
			RegistryKey rKey = Registry.CurrentUser.CreateSubKey(string.Format(SOLVINORREGISTRYKEY, sAppAbbr));
			if (rKey != null)
			{
				//check to see if it exists, if it does save the old value so we can set it back
				if (rKey.GetValue(INTERFACEWARNINGSREGKEY) != null)
				{
					// The cast throws if the stored value is not a string.
					sOriginalValue = (string)rKey.GetValue(INTERFACEWARNINGSREGKEY);
				}
				// YES is the value this method writes to turn the interface warnings off.
				rKey.SetValue(INTERFACEWARNINGSREGKEY, "YES");
				rKey.Close();
			}
			return sOriginalValue;
		}

		/// <summary>
		/// Sets the value back to the original value
		/// </summary>
		/// <param name="sAppAbbr">The application's abbreviation</param>
		/// <param name="sOriginalValue">The value to be restored</param>
		public static void RestoreInterfaceWarningOption(string sAppAbbr, string sOriginalValue)
		{
			RegistryKey rKey = Registry.CurrentUser.CreateSubKey(string.Format(SOLVINORREGISTRYKEY, sAppAbbr));
			if (rKey != null)
			{
				// Call this with the value returned by DisableInterfaceWarning. A null value makes
				// SetValue throw.
				rKey.SetValue(INTERFACEWARNINGSREGKEY, sOriginalValue);
				rKey.Close();
			}
		}
        #endregion
    }
  }
