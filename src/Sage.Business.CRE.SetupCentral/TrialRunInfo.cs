using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace Sage.Business.CRE.SetupCentral
{
    public class TrialRunInfo : IFileCreationServiceMonitor
    {

        /// <summary>
        /// This keeps one accumulated document per override level. Results from repeated calls at
        /// the same level are concatenated and not deduplicated.
        /// </summary>
        private Hashtable _overridesByLevel = new Hashtable();
        /// <summary>
        /// Records which levels have been seen. ToString sorts this list so the output follows enum
        /// order, whatever the arrival order was.
        /// </summary>
        private ArrayList _overrideLevels = new ArrayList();

        /// <summary>
        /// TrialRunInfo constructor
        /// </summary>
        public TrialRunInfo()
        {
        }

        #region IFileCreationServiceMonitor Members

        /// <summary>
        /// Merges the nodes processed for a given file creation into the
        /// nodes already collected for the same override level.
        /// </summary>
        /// <param name="strXmlNode">XmlNode with all nodesprocessed for a given file creation.</param>
        /// <param name="baseNode">The configuration node that contains the defaults to search.</param>
        public void MonitorAppliedNodes(string strXmlNode, XmlNode baseNode, OverrideLevels overrideLevel)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(strXmlNode);

            string newNodeName = string.Format("{0}Overrides", overrideLevel.ToString());
            StringWriter sw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(sw);

            xtw.WriteStartElement(newNodeName);
            xtw.WriteStartElement("NodesProcessed");

            if (_overridesByLevel.Contains(overrideLevel))
            {
                XmlDocument previousDoc = (XmlDocument)_overridesByLevel[overrideLevel];
                if (previousDoc != null)
                {
                    XmlNode previousNode = previousDoc.SelectSingleNode("//NodesProcessed");
                    if (previousNode != null)
                    {
                        // Existing and new inner XML are written raw and then reparsed, so
                        // malformed fragments fail there.
                        xtw.WriteRaw(previousNode.InnerXml);
                    }
                }
            }

            XmlNode nodesProcessed = xmlDoc.SelectSingleNode(@"//NodesProcessed");
            if (nodesProcessed != null)
            {
                xtw.WriteRaw(nodesProcessed.InnerXml);
            }

            xtw.WriteEndElement();
            xtw.WriteEndElement();
            xtw.Close();

            XmlDocument combinedDoc = new XmlDocument();
            // The result is reparsed into a document so that later merges can query
            // //NodesProcessed again.
            combinedDoc.LoadXml(sw.ToString());

            _overridesByLevel[overrideLevel] = combinedDoc;

            if (!_overrideLevels.Contains(overrideLevel))
            {
                _overrideLevels.Add(overrideLevel);
            }
        }

        #endregion

        /// <summary>
        /// Gets a string of snippets of xml documents based on their OverrideLevel.
        /// </summary>
        /// <returns>Returns a string of snippets of xml documents based on their OverrideLevel</returns>
        public override string ToString()
        {
            string xmlstring = "";
            if (_overrideLevels.Count > 0)
            {
                _overrideLevels.Sort();
                foreach (OverrideLevels item in _overrideLevels)
                {
                    XmlDocument returnDoc = (XmlDocument)_overridesByLevel[item];
                    if (returnDoc != null)
                    {
                        xmlstring += returnDoc.OuterXml;
                    }
                }
            }
            return xmlstring;
        }

        /// <summary>
        /// Returns the XmlDocument snippets for the Overrides based on OverrideLevel.
        /// </summary>
        /// <param name="overrideLevel">OverrideLevel enum that matches the overrides.</param>
        /// <returns>XmlDocument snippet for the override level.</returns>
        public XmlDocument GetOverridesForLevel(OverrideLevels overrideLevel)
        {
            return (XmlDocument)_overridesByLevel[overrideLevel];
        }
    }
}
