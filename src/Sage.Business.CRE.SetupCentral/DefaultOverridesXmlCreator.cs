using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Collections.Specialized;


using Sage.Configuration;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// This class provides the means to:
    ///	    Maintain the <b><i>DefDbOverrides.xml</b></i> (settings based on the 
    ///     applicable country settings of a given database) file.  
    ///     This implementation assumes a single, default file is being maintained.
    /// </summary>
    public class DefaultOverridesXmlCreator :
      IFileCreationServiceMonitor
    {
        /// <summary>
        /// The leading backslash lets this be appended straight onto the config folder path instead
        /// of going through Path.Combine.
        /// </summary>
        private const String DEF_DB_OVERRIDES = @"\DefDbOverrides.xml";
        private const String DEF_DB_OVERRIDES_CSS = @"\DefDbOverrides.css";
        /// <summary>
        /// Used as a prefix with the task ID appended, so the task ID must be a valid XML element
        /// name or the XPath and CreateElement calls fail. The double slash searches descendants,
        /// not only direct children of the root.
        /// </summary>
        private const string ROOT_NODE = @"//DefaultOverrides//";                
        private const string STYLESHEETLINE = @"<?xml-stylesheet href='{0}' type='text/css'?>";
        private const string DOCUMENT_ELEMENT = @"<DefaultOverrides></DefaultOverrides>";
        private const string CULTURES_ATTRIBUTE = @"Cultures";
        private const string SEQ_ELEMENT = @"SEQ";
        private const string NAME_ELEMENT = @"NAME";
        private const string DESC_ELEMENT = @"DESC";
        private const string MASTER_ATTRIB_SEQ = @"Seq";
        private const string MASTER_ATTRIB_NAME = @"Name";
        private const string MASTER_ATTRIB_DESC = @"Description";
        private const string MASTER_ATTRIB_APP = @"App";
        private const string SETTING_IDENTIFIER_ATTRIBUTE = @"ID";
        private const string DEFAULT_SETTING_ELEMENT = @"DefaultSetting";
        private const string DEFAULT_SETTING_ATTRIBUTE = @"DefaultSettings";

		/// <summary>
		/// Instance variables (member data)
		/// </summary>
		System.Xml.XmlDocument _xmlDoc;
        string _sFileName;

		/// <summary>
		/// Default constructor.  Creates object pointing at the DefDbOverrides.xml file.
		/// </summary>
        public DefaultOverridesXmlCreator()
		{
			_xmlDoc = new XmlDocument();
            // Clearing the resolver stops external entities and DTDs in the loaded file from being
            // fetched.
            _xmlDoc.XmlResolver = null;
            DatabaseFolderSettings folderSettings = new DatabaseFolderSettings();
            _sFileName = folderSettings.DataFolderConfigFolder + DEF_DB_OVERRIDES;
            // The first construction creates an empty document so that later Save calls and XPath
            // lookups always have a DocumentElement to work with.
            if ( !File.Exists(_sFileName) )
            {
                _xmlDoc.LoadXml(DOCUMENT_ELEMENT);
                _xmlDoc.Save(_sFileName);
            }
            else
            {
			    _xmlDoc.Load( _sFileName );
            }
        }

		/// <summary>
		/// Get the document object being modified
		/// </summary>
        public System.Xml.XmlDocument SettingsDocument
        {
            get
            {
                return _xmlDoc;
            }
        }

        private static string SupportingFilesFolderPath
        {
            get
            {
                return Path.Combine(LibraryManager.SharedConfigLocation, @"CRE\SetupCentral\Supporting Files");
            }
        }

		/// <summary>
		/// Method creates the overrides sub-tree of nodes in memory.  Caller must call subsequent Persist()
		/// in order to write the in-memory application defaults sub-tree to the xml file named with strTaskId
		/// located in the shared folder.
		/// </summary>
		/// <param name="strTaskId">Name of the xml file to be persisted</param>
		/// <param name="sNode">Configuration data for a specific setting</param>
        public void WriteSingleNode(String strTaskId, XmlNode sNode)
        {
            // Requests that have no task ID or that lack any of Seq, Name or Description are
            // ignored without an error, because AddNode reads all three attributes
            // unconditionally.
            if (sNode != null
                && strTaskId != null
                && strTaskId != String.Empty
                && sNode.Attributes[MASTER_ATTRIB_SEQ] != null
                && sNode.Attributes[MASTER_ATTRIB_NAME] != null
                && sNode.Attributes[MASTER_ATTRIB_DESC] != null)
            {
                AddNode(strTaskId, sNode);
            }
        }

		/// <summary>
		/// Retrieves a specific portion of application default setup information from the 
		/// main DefDbOverrides.xml configuration file.  The desired portion is identified
        /// based on the given strTaskId.  Typically, the desired portion is associated with 
        /// a specific task guide or the overview of all settings - if no particular
        /// task is chosen.
        /// 1. If the temporary output file already exists, delete it and create it again.
        /// 2. Re-load the contents of the temporary output file.
		/// </summary>
		/// <param name="strTaskId">Name of the xml file to be persisted (will use the value of this attribue as the file name with "DefaultSettings.xml" appended)</param>
		/// <returns></returns>
        public string GetAbbreviationSpecificXmlFile(string strTaskId)
		{                       
			XmlDocument xmlDoc = new XmlDocument();
            // This is one fixed temp file per task ID. For task "GL" the path is
            // "<temp>\GLDefaultSettings.xml", and it is overwritten on each call.
            string strResult = Path.Combine( Path.GetTempPath(),
                                            string.Format("{0}DefaultSettings.xml", strTaskId));

			// A delete failure is swallowed. The check that follows then skips regeneration, and
			// the stale file is returned as it is.
			try
			{
				if ( File.Exists(strResult) )
				{
					File.Delete(strResult);
				}
			}
			catch(Exception)
			{
			}

			if ( File.Exists(strResult) == false )
			{
                try
                {
				    // Token replacement runs on a copy of the node, so the tokens in _xmlDoc stay
				    // as they are for a later AddNode save.
				    XmlNode mnToSelect = _xmlDoc.SelectSingleNode( ROOT_NODE + strTaskId );                    

				    if ( mnToSelect != null )
				    {
						mnToSelect = mnToSelect.CloneNode(true);
						// Apply any overriding tokens to the node before saving...
						ReplaceCustomDescriptions(mnToSelect);

                        // Add CSS to output only in this 'Display defaults' scenario.
                        xmlDoc.LoadXml(string.Format(STYLESHEETLINE, SupportingFilesFolderPath + DEF_DB_OVERRIDES_CSS) + mnToSelect.OuterXml);
                        xmlDoc.Save(strResult);
				    }
                }
                catch (Exception)
                {
                }
			}

            // Callers always get something they can navigate to. When no node exists for the task,
            // or saving fails, they get "about:blank" instead of a missing path.
            if (!File.Exists(strResult))
			{
				strResult = "about:blank";
			}

			return strResult;            			
        }

        void AddNode(string strTaskId, XmlNode xNode)
        {
            if (xNode == null) return;

            // Task elements are created on demand the first time a setting arrives for a task ID.
            XmlNode objNode = _xmlDoc.SelectSingleNode( ROOT_NODE + strTaskId );
            if (objNode == null)
            {
                objNode = _xmlDoc.CreateElement(strTaskId);
                _xmlDoc.DocumentElement.AppendChild(objNode);
            }

            //Only add this point if it doesn't exist in the XML doc already.
            //This only allows for the duplicate key finding to work in the top-level
            //node for each task ID.
            if (!KeyExistsInNode(strTaskId, xNode.Name))
            {
                //Create the description node, insert into the proper place in the doc, and set values.
                XmlElement root = _xmlDoc.CreateElement(DEFAULT_SETTING_ELEMENT);
                XmlAttribute id_node = _xmlDoc.CreateAttribute(SETTING_IDENTIFIER_ATTRIBUTE);
                id_node.Value = xNode.Name;
                root.Attributes.Append(id_node);

                XmlNode node = _xmlDoc.CreateElement(SEQ_ELEMENT);
                node.InnerText = xNode.Attributes[MASTER_ATTRIB_SEQ].Value;
                root.AppendChild(node);

                node = _xmlDoc.CreateElement(NAME_ELEMENT);
                node.InnerText = xNode.Attributes[MASTER_ATTRIB_NAME].Value;
                root.AppendChild(node);

                node = _xmlDoc.CreateElement(DESC_ELEMENT);
                node.InnerText = xNode.Attributes[MASTER_ATTRIB_DESC].Value;
                root.AppendChild(node);

                // Entries are kept sorted by numeric SEQ. With existing SEQs 10, 20 and 30, a new
                // SEQ of 25 goes after 20. A SEQ of 5 goes before the first child, which also
                // works when the task has no children, because InsertBefore with null appends.
                XmlNode xnodePrevious = PreviousNode(strTaskId, xNode.Attributes[MASTER_ATTRIB_SEQ].Value);
                if (xnodePrevious == null)
                {
                    xnodePrevious = objNode.FirstChild;
                    objNode.InsertBefore(root, xnodePrevious);
                }
                else
                {
                    objNode.InsertAfter(root, xnodePrevious);
                }
            }

            //Save the file.
            _xmlDoc.Save(_sFileName);
        }

        bool KeyExistsInNode(string strTaskId, string sKey)
        {
        	XmlElement xmlRoot = _xmlDoc.DocumentElement;
        	string xPath = @"{0}{1}/{2}[@{3}='{4}']";
        	// The key is placed inside single quotes, so an ID that contains an apostrophe would
        	// break the XPath.
        	string sSearch = string.Format(xPath, ROOT_NODE, strTaskId, DEFAULT_SETTING_ELEMENT, SETTING_IDENTIFIER_ATTRIBUTE, sKey);
        	XmlNode node;
        	node = xmlRoot.SelectSingleNode(sSearch);
        	return node != null;
        }

        XmlNode PreviousNode(string strTaskId, string sSeq)
        {

            XmlElement xmlRoot = _xmlDoc.DocumentElement;
            XmlNode objNode = xmlRoot.SelectSingleNode( ROOT_NODE + strTaskId );
            XmlNode objResult = null;

            if (objNode != null)
            {
                foreach (XmlNode node in objNode.ChildNodes)
                {
                    //Loop all the way around the nodes.  Until the last node whose SEQ number is not greater is captured.
                    foreach (XmlNode xeChildNode in node.ChildNodes)
                    {
                        if (xeChildNode.Name == SEQ_ELEMENT)
                        {
                            // The scan stops at the first entry whose SEQ is not smaller, which
                            // relies on the list already being sorted. A non-numeric SEQ throws a
                            // FormatException from Int32.Parse.
                            if (Int32.Parse(xeChildNode.InnerText) < Int32.Parse(sSeq))
                            {
                                objResult = node;
                            }
                            else
                            {
                                return objResult;
                            }
                        }
                    }
                }
            }

            return objResult;
        }

        /// <summary>
        /// Decides if the specified node is applicable based on the current culture.
        /// </summary>
        /// <param name="node">The node whose culture should be validated.</param>
        /// <returns>True if the node does not specify any cultures or the node explicitly specifies the current culture; false otherwise.</returns>
        private static bool NodeAppliesForCurrentCulture(XmlNode node)
        {
            bool bResult = true;

            XmlNodeReader nodeReader = new XmlNodeReader(node);
            nodeReader.MoveToContent();

            // A missing or empty Cultures attribute means the setting applies to every culture.
            // Otherwise it applies only when one of the comma-separated names exactly matches the
            // current thread culture name, such as "en-US".
            if (nodeReader[CULTURES_ATTRIBUTE] != null
                && nodeReader[CULTURES_ATTRIBUTE] != String.Empty)
            {
                bResult = false;

                char[] delimiter = ",".ToCharArray();
                string[] cultures = nodeReader[CULTURES_ATTRIBUTE].Split(delimiter);
                foreach (string culture in cultures)
                {
                    if (Thread.CurrentThread.CurrentCulture.Name == culture.Trim())
                    {
                        bResult = true;
                        break;
                    }
                }
            }

            return bResult;
        }

        private void ApplyDefaultSettings(StringCollection defaultSettingNames, XmlNode baseNode)
        {
            // The "//" query searches the whole document that owns baseNode, not just the subtree
            // under baseNode.
            XmlNodeList defaultSettingsNodes = baseNode.SelectNodes(@"//" + DEFAULT_SETTING_ATTRIBUTE);
            if (defaultSettingsNodes != null && defaultSettingsNodes.Count > 0)
            {
                foreach (XmlNode defaultSettingsNode in defaultSettingsNodes)
                {
                    foreach (XmlNode defaultSettingNode in defaultSettingsNode.ChildNodes)
                    {
                        XmlNodeReader nodeReader = new XmlNodeReader(defaultSettingNode);
                        nodeReader.MoveToContent();

                        // The App attribute names the task the setting is filed under. Entries
                        // with no App value are dropped.
                        if (nodeReader[MASTER_ATTRIB_APP] != null
                            && nodeReader[MASTER_ATTRIB_APP].Length > 0
                            && defaultSettingNames.Contains(nodeReader.Name)
                            && NodeAppliesForCurrentCulture(defaultSettingNode))
                        {
                            AddNode(nodeReader[MASTER_ATTRIB_APP], defaultSettingNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the grandchildren of the task node are processed, meaning the NAME and DESC
        /// elements under each DefaultSetting.
        /// </summary>
        private static void ReplaceCustomDescriptions(System.Xml.XmlNode node)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                foreach (System.Xml.XmlNode leaf in child.ChildNodes)
                {
                    // Any NAME or DESC nodes may contain a Description.  We only need to 
                    // replace the tokens since the descriptions will already be processed
                    // for the given Task ID.
                    if (leaf.Name == NAME_ELEMENT || leaf.Name == DESC_ELEMENT)
                    {
                        leaf.InnerText = GlobalUtilities.ReplaceCustomTokens(leaf.InnerText);
                    }
                }
            }
        }

        #region IFileCreationServiceMonitor Members

        /// <summary>
        /// Finds default settings nodes based on the input node processed and adds
        /// those nodes, if any exist, to the overrides file.
        /// </summary>
        /// <param name="strXmlNode">XmlNode with all nodesprocessed for a given file creation.</param>
        /// <param name="baseNode">The configuration node that contains the defaults to search.</param>
        public void MonitorAppliedNodes(string strXmlNode, XmlNode baseNode, OverrideLevels overrideLevel)
        {
            // An empty or null result means nothing was applied, so the overrides file is left
            // untouched.
            if (strXmlNode != null && strXmlNode != string.Empty)
            {
                XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(strXmlNode);
                XmlNode nodesProcessed = xmlDoc.SelectSingleNode(@"//NodesProcessed");
                if (nodesProcessed != null)
                {
                    foreach (XmlNode node in nodesProcessed.ChildNodes)
                    {
                        XmlNodeReader nodeReader = new XmlNodeReader(node);
                        nodeReader.MoveToContent();

                        // Each processed node can list several default setting names, separated by
                        // commas. The names are trimmed before they are matched against element
                        // names in baseNode.
                        if (nodeReader[DEFAULT_SETTING_ATTRIBUTE] != null
                            && nodeReader[DEFAULT_SETTING_ATTRIBUTE].Length > 0)
                        {
                            StringCollection defaultSettingNames = new StringCollection();

                            char[] delimiter = ",".ToCharArray();
                            string[] tempArray = nodeReader[DEFAULT_SETTING_ATTRIBUTE].Split(delimiter);
                            foreach (string item in tempArray)
                            {
                                defaultSettingNames.Add(item.Trim());
                            }

                            ApplyDefaultSettings(defaultSettingNames, baseNode);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
