using System;
using System.IO;
using System.Xml;

using Sage.Data.CRE;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Settings of the current accounting data folder, kept in its config folder.
    /// </summary>
    public class DatabaseFolderSettings
    {
        /// <summary>
        /// The config folder of the current data folder, created when missing.
        /// </summary>
        public string DataFolderConfigFolder
        {
            get
            {
                string folder = Path.Combine(CurrentConnectionInfo.GetAccountingInfo().DataFolder, "config");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The key store of the current data folder.
        /// </summary>
        public DataStore DataStore
        {
            get { return new DataStore(Path.Combine(DataFolderConfigFolder, "config.xml")); }
        }

        public SetupState SetupState
        {
            get
            {
                string state = DataStore.GetValue(_setupPath, _setupStateKey);
                return state.Length > 0 ? (SetupState)Enum.Parse(typeof(SetupState), state) : SetupState.FirstRun;
            }
            set { DataStore.SetValue(_setupPath, _setupStateKey, value.ToString()); }
        }

        /// <summary>
        /// True until the data folder goes live.
        /// </summary>
        public bool SetupMode
        {
            get { return SetupState != SetupState.PostSetup && SetupState != SetupState.Complete; }
        }

        private const string _setupPath = "SetupCentral";
        private const string _setupStateKey = "SetupState";
    }

    /// <summary>
    /// Values kept by path and key in an XML file; every call reads or writes the file, so
    /// all instances see each change at once.
    /// </summary>
    public class DataStore
    {
        public DataStore(string file)
        {
            _file = file;
        }

        /// <summary>
        /// Returns the value, or an empty string when there is none.
        /// </summary>
        public string GetValue(string path, string key)
        {
            XmlElement entry = Find(Load(), path, key, false);
            return entry == null ? "" : entry.InnerText;
        }

        public bool GetBooleanValue(string path, string key)
        {
            return GetValue(path, key) == bool.TrueString;
        }

        public void SetValue(string path, string key, string value)
        {
            XmlDocument doc = Load();
            Find(doc, path, key, true).InnerText = value;
            doc.Save(_file);
        }

        public void SetValue(string path, string key, bool value)
        {
            SetValue(path, key, value.ToString());
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(_file))
            {
                doc.Load(_file);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("DataStore"));
            }
            return doc;
        }

        // Each path segment and the key are Entry elements found by their Name attribute.
        private static XmlElement Find(XmlDocument doc, string path, string key, bool create)
        {
            XmlElement node = doc.DocumentElement;
            foreach (string name in (path + "\\" + key).Split('\\'))
            {
                XmlElement child = null;
                foreach (XmlElement candidate in node.SelectNodes("Entry"))
                {
                    if (candidate.GetAttribute("Name") == name)
                    {
                        child = candidate;
                    }
                }
                if (child == null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    child = doc.CreateElement("Entry");
                    child.SetAttribute("Name", name);
                    node.AppendChild(child);
                }
                node = child;
            }
            return node;
        }

        private readonly string _file;
    }
}
