/*
 * Keeps each task's original application interface settings in an XML file in the configured data
 * folder so that they can be reapplied later. The constructor loads that file, or creates and
 * saves an empty root document. SaveOriginalInterfaceSettings adds an ActiveInterface element
 * under an element named by the task ID and rewrites the file. RestoreOriginalInterfaceSettings
 * reactivates every stored interface through the accounting connection. Both work on the one
 * in-memory XmlDocument.
 */
namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    using System.Xml;
    using System.IO;

    public class InterfaceSettingsCache
    {
        const string INTERFACESETTINGSFILE = "InterfaceSettingsStore.xml";
        const string DOCUMENT_ELEMENT = "<InterfaceSettings></InterfaceSettings>";
        /// <summary>
        /// The trailing "//" lets a task ID be appended as a descendant search, e.g.
        /// "//InterfaceSettings//T1" finds a T1 element at any depth under the root.
        /// </summary>
        const string ROOT_ELEMENT =     "//InterfaceSettings//";
        const string ACTIVEINTERFACE = "ActiveInterface";
        const string CREATEENTRIES = "CreateEntries";
        const string POSTINGSETTING = "PostingSetting";
        const string SOURCEAPP = "Source";
        const string DESTAPP = "Dest";

        private XmlDocument _xmlDoc;
        private string _sFileName;

        Sage.Data.AOF.IConnectionInfo _accountingConnection;
        
        public InterfaceSettingsCache(Sage.Data.AOF.IConnectionInfo accountingConnection)
        {
            _accountingConnection = accountingConnection;
            
            Sage.Business.CRE.SetupCentral.ConfigurationService configurationService = new Sage.Business.CRE.SetupCentral.ConfigurationService();
            _sFileName = Path.Combine(configurationService.DataFolderSettings.DataFolderConfigFolder, INTERFACESETTINGSFILE); 
            
            _xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            _xmlDoc.XmlResolver = null;
            if(File.Exists(_sFileName)) 
            {
                _xmlDoc.Load(this._sFileName);
            }
            else
            {
                _xmlDoc.LoadXml(DOCUMENT_ELEMENT);
                // The new empty document is written at once, so the next construction loads it
                // instead of recreating it.
                _xmlDoc.Save(this._sFileName);
            }
            
        }
        public void SaveOriginalInterfaceSettings(string sTaskID, string sSourceApp, string sDestApp, string sCreateEntries, string sPost)
        {
            // save to the config file the TaskID, name of souce and destination app, the create entries value and post value.
            XmlNode taskIDNode = _xmlDoc.SelectSingleNode(ROOT_ELEMENT + sTaskID);
            if(taskIDNode == null) 
            {
                // The task ID becomes an element name, so it must be a valid XML name or
                // CreateElement throws.
                taskIDNode = _xmlDoc.CreateElement(sTaskID);
                _xmlDoc.DocumentElement.AppendChild(taskIDNode);
            }
            // Only the first settings stored for a source/destination pair are kept; later calls
            // for the same pair change nothing.
            XmlElement newElem = (XmlElement)ExistingKey(taskIDNode, sSourceApp, sDestApp);
            if(newElem == null) 
            {
                newElem = _xmlDoc.CreateElement(ACTIVEINTERFACE);
                
                newElem.SetAttribute(SOURCEAPP, sSourceApp);
                newElem.SetAttribute(DESTAPP, sDestApp);
                newElem.SetAttribute(CREATEENTRIES, sCreateEntries);
                newElem.SetAttribute(POSTINGSETTING, sPost);
                taskIDNode.AppendChild(newElem);

            }
            // Saves on every call, even when nothing was added.
            _xmlDoc.Save(_sFileName);
        }
        public void RestoreOriginalInterfaceSettings()
        {

            Sage.Business.CRE.AppInterfaceServices appInterfaceServices = new  Sage.Business.CRE.AppInterfaceServices((Sage.Data.CRE.AccountingConnectionInfo)_accountingConnection);
            XmlNode rootElem = _xmlDoc.DocumentElement;
            foreach (XmlNode parentNode in rootElem.ChildNodes)
            {
                foreach (XmlNode elem in parentNode)
                {
                    // Any CreateEntries value but exactly "false" counts as true, so "False" gives
                    // true; any posting value but "Manual" gives Auto.
                    appInterfaceServices.ActivateInterface(elem.Attributes[SOURCEAPP].Value, elem.Attributes[DESTAPP].Value, elem.Attributes[CREATEENTRIES].Value == "false" ? false : true, elem.Attributes[POSTINGSETTING].Value == "Manual" ? Sage.Business.CRE.PostingSettingEnum.Manual : Sage.Business.CRE.PostingSettingEnum.Auto, false);
                }
            }
        }
        private XmlNode ExistingKey(XmlNode root, string sSourceApp, string sDestApp)
        {
            foreach(XmlNode node in root.ChildNodes) 
            {
                // Each child needs Source and Dest attributes; if one is missing, the indexer
                // returns null and reading Value throws.
                if(node.Attributes[SOURCEAPP].Value == sSourceApp && node.Attributes[DESTAPP].Value == sDestApp)
                    return node;
            }
            return null;
        }
    }
}
