/*
 * Loads an XML file of report tasks once, at construction, and returns the markup of the element
 * found for a task key; if the file is missing, the user sees an error box and every lookup
 * returns null.
 */
using System.Xml;
using System.IO;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Summary description for ReportTaskRetriever.
	/// </summary>
	public class ReportTaskRetriever
	{
        /// <summary>
        /// Key "Payroll" gives //ReportTasks//Payroll//TaskElement: the first TaskElement at any
        /// depth below a Payroll element under ReportTasks, so the key must be a valid XML element
        /// name.
        /// </summary>
        const string ROOT_NODE = @"//ReportTasks//";
        const string TASKELEMENT = @"//TaskElement";

        private string _sFileName = null;
        private XmlDocument _xmlDoc;
		
        public ReportTaskRetriever(string sReportTaskFileName)
		{
            _sFileName = sReportTaskFileName;
            if(File.Exists(_sFileName) == false)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("File '{0}' does not exist", _sFileName), 
                    "File Not Found", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
			
            _xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file
            // references.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.Load(_sFileName);
		}

        /// <summary>
        /// Read the node for a given task key
        /// </summary>
        /// <param name="sTaskKey">task key for the node to retrieve</param>
        /// <returns></returns>
        public string GetTaskXml(string sTaskKey)
        {
            // Null when the constructor found no file.
            if (_xmlDoc == null)
            {
                return null;
            }

            XmlNode nNode =  _xmlDoc.SelectSingleNode(ROOT_NODE + sTaskKey + TASKELEMENT);
            if(nNode != null)
            {
                return nNode.OuterXml;
            }
            return null;
        }
	}
}
