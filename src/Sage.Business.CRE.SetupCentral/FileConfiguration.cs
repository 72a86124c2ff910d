using System;
using System.IO;
using System.Collections.Specialized;
using System.Xml;
using System.Collections;

using Sage.Configuration;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Describes specific configuration settings associated with actions taken
    /// by a Setup Central task to update a data folder.
    /// </summary>
    public class FileConfiguration
    {
        public FileConfiguration()
        {
        }

        /// <summary>
        /// Enumerates the available file specifications.
        /// </summary>
        public StringCollection FileSpecifications
        {
            get
            {
                ReadFileSpecifications();
                return _availableFileSpecifications;
            }
        }

        /// <summary>
        /// Retrieves the configuration setting for the specified file abbreviation.
        /// </summary>
        /// <param name="fileAbbreviation">The abbreviation of the file configuration.</param>
        public XmlNode GetFileConfiguration(string fileAbbreviation)
        {
            XmlNode configuration = null;
            string fileConfigFile = GetConfigFilePath(fileAbbreviation);

            if (fileConfigFile.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileConfigFile);
                configuration = doc;
            }

            return configuration;
        }

        /// <summary>
        /// Retrieves the disk resident configuration information for a
        /// specified data file.
        /// </summary>
        /// <param name="fileAbbreviation">The abbreviation of the file configuration.</param>
        public static XmlNode GetCustomConfiguration(string fileAbbreviation)
        {
            XmlNode configuration = null;

            // If no custom file exists for the abbreviation, this returns null. Callers then
            // create a new one.
            if (File.Exists(GetCustomFileConfigPath(fileAbbreviation)))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(GetCustomFileConfigPath(fileAbbreviation));
                configuration = doc;
            }

            return configuration;
        }

        /// <summary>
        /// Persists the file configuration information to disk.
        /// </summary>
        /// <param name="fileAbbreviation">The abbreviation of the file configuration.</param>
        /// <param name="fileConfigurationNode">XML node containing the file configuration information.</param>
        public static void StoreCustomConfiguration(string fileAbbreviation, XmlNode fileConfigurationNode)
        {
            // The existing file is deleted before it is recreated, so a failure while writing can
            // leave no file at all.
            if (File.Exists(GetCustomFileConfigPath(fileAbbreviation)))
            {
                File.Delete(GetCustomFileConfigPath(fileAbbreviation));
            }

            // If fileConfigurationNode is null, the file is created and then the write throws,
            // which leaves an empty file behind.
            StreamWriter writer = File.CreateText(GetCustomFileConfigPath(fileAbbreviation));
            // OuterXml is written with no XML declaration, and File.CreateText encodes it as
            // UTF-8.
            writer.Write(fileConfigurationNode.OuterXml);
            writer.Flush();
            writer.Close();
        }
     
  #region Private Methods

        private static string FileConfigurationFolder
        {
            get
            {
                return ConfigurationService.SetupCentralFilesFolder;
            }
        }

        private static string GetCustomFileConfigPath(string fileAbbreviation)
        {
            // The path is built from a new DatabaseFolderSettings each time, so it follows that
            // folder setting at the time of the call.
            DatabaseFolderSettings dfc = new DatabaseFolderSettings();
            return Path.Combine(dfc.DataFolderConfigFolder, fileAbbreviation + ".xml");
        }

        private string GetConfigFilePath(string fileAbbreviation)
        {
            ReadFileSpecifications();

            string configFilePath = "";

            // Unlike task IDs, an unknown abbreviation gives an empty path, and
            // GetFileConfiguration then returns null.
            if (_configFileMap.Contains(fileAbbreviation))
            {
                configFilePath = (string)_configFileMap[fileAbbreviation];
            }

            return configFilePath;
        }

        // The file specifications are defined in a series of XML files, each identified
        // by its abbreviation.
        private void ReadFileSpecifications()
        {
            if (_availableFileSpecifications == null)
            {
                StringCollection availableFileSpecifications = new StringCollection();
                Hashtable configFileMap = new Hashtable();

                // Read the file specification configuration files.
                string[] fileSpecFiles = Directory.GetFiles(FileConfigurationFolder, "*.xml");
                foreach (string fileSpecFile in fileSpecFiles)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(fileSpecFile);
                    XmlNodeReader reader = new XmlNodeReader(doc);
                    reader.MoveToContent();
                    // Files with no root Abbreviation attribute are skipped. A duplicate
                    // abbreviation makes Hashtable.Add throw, and nothing read so far is kept.
                    if ((reader["Abbreviation"] != null) && (reader["Abbreviation"] != string.Empty))
                    {
                        availableFileSpecifications.Add(reader["Abbreviation"]);
                        // Record the fully qualified path to the configuration settings file.
                        configFileMap.Add(reader["Abbreviation"], fileSpecFile);
                    }
                }

                // Kept only once every file was read, so a failed read is tried again on the next call.
                _configFileMap = configFileMap;
                _availableFileSpecifications = availableFileSpecifications;
            }
        }

        #endregion

  #region Private Fields

        /// <summary>
        /// Holds the abbreviations of the file configurations.
        /// </summary>
        private StringCollection _availableFileSpecifications;

        /// <summary>
        /// Provides a hashtable with file configuration name as keys and the corresponding fully qualified
        /// path to the configuration file describing that file configuration.
        /// </summary>
        private Hashtable _configFileMap;

  #endregion
    }
}
