using System;
using System.IO;
using System.Xml;
using System.Collections;

using Sage.Configuration;
using Sage.Data.AOF;
using Sage.Business.AOF;
using Sage.Data.CRE;
using Sage.Diagnostics;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Provides the ability to create files that are required for the functioning of CRE.
    /// Typically, this affects the database to create mining models and the data folder
    /// to create item import databases, business type Analysis Definition Language (ADL)
    /// files, and the command center.inf file used by the CRE installers.
    /// </summary>
    public class FileCreationService
    {
        #region Constants

        private const string FILE_ABBREVIATION = @"Abbreviation";
        private const string XMLNODESPROCESSED = @"XmlNodesProcessed";
        private const string BASE_COMMAND = @"SharedBusinessCommands:XmlDataUpdates";

        #endregion

        #region Constructor

        /// <summary>
        /// When constructing the class, it is necessary to know the
        /// information about the database connection.  However, this
        /// method allows the consumer to set up the connection information
        /// after construction.
        /// </summary>
        /// <param name="connection">The Connection required to communicate with the database</param>
        public FileCreationService(IConnectionInfo connection)
        {
            // Only the connection is stored. The configuration service and the in-progress stack
            // are created along with each instance.
            _connection = connection;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a single file based on the given file abbreviation.
        /// </summary>
        /// <param name="strFileAbbr">The abbreviation for the file to create</param>
        public void CreateFile(string strFileAbbr)
        {
            XmlNode fileConfigNode = _config.FileConfiguration.GetFileConfiguration(strFileAbbr);
            if (fileConfigNode != null)
            {
                XmlNodeReader reader = new XmlNodeReader(fileConfigNode);
                reader.MoveToContent();

                if (reader[FILE_ABBREVIATION] != null)
                {
                    // The stack holds the chain of abbreviations currently being built through
                    // dependencies. Meeting one of them again means a cycle, and it is reported
                    // before real recursion could overflow.
                    if (_filesInProgress.Contains(reader[FILE_ABBREVIATION]))
                    {
                        throw new System.StackOverflowException("There is a circular dependency between files.");
                    }

                    try
                    {
                        _filesInProgress.Push(reader[FILE_ABBREVIATION]);

                        // Dependencies are built first. Required settings are applied even when
                        // the file already existed, but the post-create step runs only for a newly
                        // created file.
                        _CreateDependentFiles(fileConfigNode, reader);
                        bool bFileIsCreated = _CreateFile(fileConfigNode, reader);
                        _ApplyRequiredSettings(fileConfigNode, reader, bFileIsCreated);
                        if (bFileIsCreated)
                        {
                            _PostFileCreate(fileConfigNode, reader);
                        }
                    }
                    finally
                    {
                        // Popping in finally keeps the stack balanced when creation throws, so a
                        // later CreateFile call does not report a false cycle.
                        _filesInProgress.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the information applied by a create file.
        /// </summary>
        /// <param name="strFileAbbr">The abbreviation for the file to process</param>
        /// <returns>A TrialRunInfo with all the changes created by the command</returns>
        public TrialRunInfo TrialRun(string strFileAbbr)
        {
            TrialRunInfo returnObject = null;
            XmlNode fileConfigNode = _config.FileConfiguration.GetFileConfiguration(strFileAbbr);
            if (fileConfigNode != null)
            {
                XmlNodeReader reader = new XmlNodeReader(fileConfigNode);
                reader.MoveToContent();

                returnObject = new TrialRunInfo();

                // The trial run uses the "_TrialRun" variant of the command and does not check or
                // create the file. Changes are collected into the returned object rather than into
                // the overrides XML.
                _ApplyAllOverrides(string.Format("{0}_TrialRun", BASE_COMMAND), fileConfigNode, reader[FILE_ABBREVIATION], returnObject);
            }

            return returnObject;
        }

        /// <summary>
        /// This is probably the most commonly used method in this class.  Based on the main
        /// configuration file, all files defined are created.  This typically affects
        /// everything in the database needed to make CRE function within a given company's
        /// database - not the tables, but the table level data.  This results in the data 
        /// folder containing the item import database(s), business type Analysis Definition
        /// Language (ADL) files, and the command center.inf file.
        /// </summary>
        /// <returns>Boolean indicating whether or not every file was created without an error</returns>
        public bool CreateAllFiles()
        {
            // This stays true only if every file succeeds. One failure is logged, and the loop
            // goes on with the remaining files.
            bool bAllFilesCreated = true;

            foreach (string file in _config.FileConfiguration.FileSpecifications)
            {
              try
              {
                CreateFile(file);
              }
              catch (Exception ex)
              {
                //one file failed, still try to create other files
                bAllFilesCreated = false;

                //log it as EventLogUtility by itself is too terse -- emit own event first that describes the event
                EventLogger.WriteMessage(GetType().Name, string.Format("Create file failed on {0}.\n\nSee next event for exception details.", file),
                                        MessageType.Warning);

                EventLogger.LogException(ex);
              }
            }

            return bAllFilesCreated;
        }

        #endregion

        #region Private Methods

        private bool _CreateFile(XmlNode fileConfigNode, XmlNodeReader reader)
        {
            bool fileWasCreated = false;

            // All four attributes must be present and non-empty. Otherwise the configuration is
            // treated as malformed and this throws, which skips the rest of this file's steps.
            if (reader["Service"] != null
                && reader["Service"].Length > 0
                && reader["CreateFileCommand"] != null
                && reader["CreateFileCommand"].Length > 0
                && reader["BaseFileName"] != null
                && reader["BaseFileName"].Length > 0
                && reader["Extension"] != null
                && reader["Extension"].Length > 0)
            {
                EntityService serv = new EntityService(_connection);
                Hashtable invokeHash = new Hashtable();
                invokeHash.Add(@"@filename", reader["BaseFileName"]);
                invokeHash.Add(@"@extension", reader["Extension"]);

                // Check to see if the file exists first...
                Hashtable returnValue = serv.ExecuteAndReturn(@"DataFolderConfigurationService:FileExists", invokeHash, "FileExists");
                // Creation happens only when the service reports that the file is absent. A null
                // result or a missing key counts as "exists", and nothing is done.
                if (returnValue != null
                    && returnValue.Contains("FileExists")
                    && returnValue["FileExists"].Equals(false))
                {
                    // The creator is built before the create command runs, so the overrides file
                    // exists before any overrides are recorded.
                    DefaultOverridesXmlCreator creator = new DefaultOverridesXmlCreator();

                    // If not, create it...
                    string service = string.Format("{0}:{1}", reader["Service"], reader["CreateFileCommand"]);
                    serv.Execute(service);
                    fileWasCreated = true;

                    _ApplyAllOverrides(BASE_COMMAND, fileConfigNode, reader[FILE_ABBREVIATION], creator);
                }
            }
            else
            {
                throw new XmlException(string.Format("The {0} node is missing one or more of the required attributes", reader[FILE_ABBREVIATION]));
            }

            return fileWasCreated;
        }

        private void _ApplyAllOverrides(string command, XmlNode fileConfigNode, string strFileAbbr, IFileCreationServiceMonitor monitor)
        {
            Hashtable invokeHash = new Hashtable();
            invokeHash.Add("XmlDataUpdatesNode", fileConfigNode);
            
            EntityService serv = new EntityService(_connection);

            // Default override...
            Hashtable returnValue = serv.ExecuteAndReturn(command, invokeHash, XMLNODESPROCESSED);
            // Overrides are layered in a fixed order: default, then industry, then custom. Because
            // the overrides XML keeps only the first entry per ID, the default level's description
            // is the one that is shown.
            if (monitor != null
                && returnValue != null)
            {
                monitor.MonitorAppliedNodes(returnValue[XMLNODESPROCESSED].ToString(), fileConfigNode, OverrideLevels.Static);
            }
            _ApplyIndustryOverrides(command, strFileAbbr, monitor);
            _ApplyCustomOverrides(command, strFileAbbr, monitor);
        }

        private void _ApplyIndustryOverrides(string command, string strFileAbbr, IFileCreationServiceMonitor monitor)
        {
            XmlNode nodeIndustryConfig = _config.Industry.GetFileConfiguration(strFileAbbr);
            if (nodeIndustryConfig != null)
            {
                EntityService serv = new EntityService(_connection);
                Hashtable invokeHash = new Hashtable();
                invokeHash.Add("XmlDataUpdatesNode", nodeIndustryConfig);

                Hashtable returnValue = serv.ExecuteAndReturn(command, invokeHash, XMLNODESPROCESSED);
                if (returnValue != null && monitor != null)
                {
                    monitor.MonitorAppliedNodes(returnValue[XMLNODESPROCESSED].ToString(), nodeIndustryConfig, OverrideLevels.Industry);
                }

                XmlNodeList industryconfignodelist = nodeIndustryConfig.SelectNodes("./Reference");
                foreach (XmlNode node in industryconfignodelist)
                {
                    // A Reference node without a Filespec attribute throws a
                    // NullReferenceException here.
                    string filespec = node.Attributes["Filespec"].InnerText;

                    if (filespec.Length > 0)
                    {
                        // Filespec is a wildcard pattern resolved against the industry reference
                        // folder. Each matching file is applied as its own update.
                        string[] files = Directory.GetFiles(IndustryConfiguration.ReferenceFilesBasePath, filespec);

                        foreach (string file in files)
                        {
                            XmlDocument referenceDoc = new XmlDocument();
                            referenceDoc.XmlResolver = null;
                            referenceDoc.Load(file);
                            invokeHash.Clear();
                            invokeHash.Add("XmlDataUpdatesNode", referenceDoc);

                            returnValue = serv.ExecuteAndReturn(command, invokeHash, XMLNODESPROCESSED);
                            if (returnValue != null && monitor != null)
                            {
                                monitor.MonitorAppliedNodes(returnValue[XMLNODESPROCESSED].ToString(), referenceDoc, OverrideLevels.Industry);
                            }
                        }
                    }
                }
            }
        }

        private void _ApplyCustomOverrides(string command, string strFileAbbr, IFileCreationServiceMonitor monitor)
        {
            XmlNode nodeCustomConfig = FileConfiguration.GetCustomConfiguration(strFileAbbr);
            if (nodeCustomConfig != null)
            {
                EntityService serv = new EntityService(_connection);
                Hashtable invokeHash = new Hashtable();
                invokeHash.Add("XmlDataUpdatesNode", nodeCustomConfig);

                Hashtable returnValue = serv.ExecuteAndReturn(command, invokeHash, XMLNODESPROCESSED);
                if (returnValue != null && monitor != null)
                {
                    monitor.MonitorAppliedNodes(returnValue[XMLNODESPROCESSED].ToString(), nodeCustomConfig, OverrideLevels.Custom);
                }
            }
        }

        private void _ApplyRequiredSettings(XmlNode fileConfigNode, XmlNodeReader reader, bool bFileCreated)
        {
            XmlNodeList requiredSettings = null;
            // A whole document has to be addressed through its root element name. A plain element
            // is searched among its direct children.
            if (fileConfigNode is System.Xml.XmlDocument)
            {
                requiredSettings = fileConfigNode.SelectNodes(string.Format("{0}/RequiredSetting", reader.Name));
            }
            else
            {
                requiredSettings = fileConfigNode.SelectNodes("./RequiredSetting");
            }
            
            if (requiredSettings != null)
            {
                DefaultOverridesXmlCreator monitor = new DefaultOverridesXmlCreator();
                foreach (XmlNode requiredSetting in requiredSettings)
                {
                    XmlNodeReader settingReader = new XmlNodeReader(requiredSetting);
                    settingReader.MoveToContent();

                    if (settingReader["ID"] != null &&
                        settingReader["ID"] != string.Empty)
                    {
                        _ApplyRequiredSetting(settingReader["ID"], requiredSetting, monitor, bFileCreated);
                    }
                }
            }

        }
        /// <summary>
        /// Apply the setttings to the current company database.  If the settings
        /// have been applied before (tracked at the data folder level) and a
        /// new database (e.g. cloned or restored) comes along, the settings
        /// object has to know about it (added to the object so it is tracked)
        /// before applying the setting.  If the settings have been applied before
        /// but a new file was created, the setting need to also be applied.
        /// Otherwise, the new database or file will be missing important setting
        /// required for the file to function.
        /// </summary>
        /// <param name="settingID">The unique name for the setting</param>
        /// <param name="requiredSetting">The node that defines how the setting should be applied</param>
        /// <param name="monitor">The monitor required to monitor the updates</param>
        /// <param name="bFileCreated">Whether a filecreated</param>
        private void _ApplyRequiredSetting(string settingID, XmlNode requiredSetting, IFileCreationServiceMonitor monitor, bool bFileCreated)
        {
            // A setting is applied once per data folder, tracked by ID, and it is applied again
            // whenever the file was just created.
            if(!_config.DataFolderSettings.DataStore.GetBooleanValue(@"FileCreationService\AppliedRequiredSettings", settingID) || bFileCreated )
            {
                EntityService serv = new EntityService(_connection);
                Hashtable invokeHash = new Hashtable();
                invokeHash.Add("XmlDataUpdatesNode", requiredSetting);

                Hashtable returnValue = serv.ExecuteAndReturn(BASE_COMMAND, invokeHash, XMLNODESPROCESSED);
                if (monitor != null
                    && returnValue != null)
                {
                    monitor.MonitorAppliedNodes(returnValue[XMLNODESPROCESSED].ToString(), requiredSetting, OverrideLevels.Static);
                }
                // The setting is marked applied only after the command returns. If the command
                // throws, it will be tried again on the next run.
                _config.DataFolderSettings.DataStore.SetValue(@"FileCreationService\AppliedRequiredSettings", settingID, true);
            }
        }

        private void _PostFileCreate(XmlNode fileConfigNode, XmlNodeReader reader)
        {
            XmlNode postFileCreate = null;
            if (fileConfigNode is System.Xml.XmlDocument)
            {
                postFileCreate = fileConfigNode.SelectSingleNode(string.Format("{0}/PostFileCreate", reader.Name));
            }
            else
            {
                postFileCreate = fileConfigNode.SelectSingleNode("./PostFileCreate");
            }
            
            if (postFileCreate != null)
            {
                XmlNodeReader postFileCreateReader = new XmlNodeReader(postFileCreate);
                postFileCreateReader.MoveToContent();

                if (postFileCreateReader["Service"] != null &&
                    postFileCreateReader["Command"] != null)
                {
                    string service = postFileCreateReader["Service"];
                    string command = postFileCreateReader["Command"];

                    if (service != string.Empty &&
                        command != string.Empty)
                    {
                        EntityService serv = new EntityService(_connection);
                        serv.Execute(string.Format("{0}:{1}", service, command));
                    }
                }
            }
        }

        private void _CreateDependentFiles(XmlNode fileConfigNode, XmlNodeReader reader)
        {
            XmlNodeList dependentFiles = null;
            if (fileConfigNode is System.Xml.XmlDocument)
            {
                dependentFiles = fileConfigNode.SelectNodes(string.Format("{0}/Dependency", reader.Name));
            }
            else
            {
                dependentFiles = fileConfigNode.SelectNodes("./Dependency");
            }
           
            // A dependency without an abbreviation is skipped. Each dependency goes through the
            // full CreateFile path, including the cycle check.
            foreach (XmlNode dependency in dependentFiles)
            {
                XmlNodeReader dependencyReader = new XmlNodeReader(dependency);
                dependencyReader.MoveToContent();

                if(dependencyReader[FILE_ABBREVIATION] != null &&
                   dependencyReader[FILE_ABBREVIATION].Length > 0)
                {
                    CreateFile(dependencyReader[FILE_ABBREVIATION]);
                }
            }
        }

        #endregion

        #region Private data members

        private IConnectionInfo _connection;
        private ConfigurationService _config = new ConfigurationService();
        /// <summary>
        /// This is per instance, so cycle detection covers only calls made on the same service
        /// object.
        /// </summary>
        private Stack _filesInProgress = new Stack();

        #endregion
    }
}
