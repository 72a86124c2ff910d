/*
 * Saves the rows of a working set table into the per-file custom configuration XML, using the same
 * node names and id lookup that the loader agent searches with. OnActivate loads the file's
 * configuration and looks for the UpdateRows or InsertRows node whose id is UpdateID. It then
 * either builds a whole new node, with a new root if no file exists, or replaces the existing
 * node's content and refreshes its DataSetName and DataTableName attributes. The node holds a
 * GetCommand entry, an UpdateCommand entry, then one row element per non-deleted row, and the
 * whole configuration is written back through StoreCustomConfiguration.
 */
using System.Data;
using System.Xml;
using System.IO;

using Sage.Diagnostics;
using Sage.AOF;
using Sage.Data;
using Sage.Data.AOF;
using Sage.Business.AOF;
using Sage.Data.CRE;

namespace Sage.Business.CRE.SetupCentral
{
	/// <summary>
	/// Writes the rows of a working set data table into the custom file configuration for a data file.
	/// </summary>
	public class CustomFileConfigUpdaterAgent : Agent
	{

		public CustomFileConfigUpdaterAgent() : base()
		{
		}

		#region Agent Overrides

		protected override void OnActivate()
		{
            // All nine string settings must be non-empty; ConfigType is not validated, and
            // anything other than CT_INSERT is written as an update.
            ArgumentValidator.ValidateNonEmptyString(DataSetName,"DataSetName",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DataTableName,"DataTableName",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(FileAbbreviation,"FileAbbreviation",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(UpdateID,"UpdateID",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DomainServiceName,"DomainServiceName",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(GetCommand,"GetCommand",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(UpdateCommand,"UpdateCommand",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DomainServiceDataSetName, "DomainServiceDataSetName",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DomainServiceDataTableName, "DomainServiceDataTableName",this.GetType().ToString());

            DataSet ds = (DataSet) workingSet.GetValue(DataSetName);
            DataTable dt = ds.Tables[DataTableName];

            //fetch our file config node
            XmlNode fileConfig = FileConfiguration.GetCustomConfiguration(FileAbbreviation);
            XmlNode updateNode = null;

            if (fileConfig != null)
            {
                // SelectSingleNode returns the first match in document order, so if two nodes
                // share an id only that first one is rewritten.
                updateNode = fileConfig.SelectSingleNode(string.Format("//{0}[@id=\"{1}\"]",UpdatesNodeType,UpdateID));
            }

            // fileConfig is passed by ref because CreateUpdateNode replaces it with a new document
            // when no custom file existed, and that new document is what gets stored.
            if (updateNode == null)
            {
                //create the entire update node
                CreateUpdateNode(ref fileConfig, dt);
            }
            else
            {
                UpdateNode(updateNode,dt);
            }

            // StoreCustomConfiguration deletes any existing file and writes this node's OuterXml,
            // so the whole configuration is rewritten, not just the changed node.
            FileConfiguration.StoreCustomConfiguration(FileAbbreviation,fileConfig);
		}

        /// <summary>
        /// With no configuration yet, a new root carrying the Abbreviation attribute wraps the
        /// update text, and the result is parsed into a fresh XmlDocument; otherwise the text is
        /// appended to existing InnerXml, which reparses all of that content.
        /// </summary>
        private void CreateUpdateNode(ref XmlNode fileConfigNode, DataTable dt)
        {
            string updateXml = CreateUpdateXml(dt);

            if (fileConfigNode == null)
            {
                StringWriter stringWriter = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(stringWriter);
                writer.WriteStartElement("FileConfigruation");
                writer.WriteAttributeString("Abbreviation", FileAbbreviation);
                writer.WriteRaw(updateXml);
                writer.WriteEndElement();
                writer.Close();
                
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringWriter.ToString());
                fileConfigNode = doc;
            }
            else
            {
                // Appending to an XmlDocument's own InnerXml would give the document a second root
                // element, so the text goes inside DocumentElement instead; any other node is
                // appended to directly.
                if (typeof(XmlDocument).IsInstanceOfType(fileConfigNode))
                {
                    XmlDocument doc = (XmlDocument) fileConfigNode;
                    doc.DocumentElement.InnerXml += updateXml;
                }
                else
                {
                    fileConfigNode.InnerXml += updateXml;
                }
            }
        }

        /// <summary>
        /// The outer element records the service's data set and table names, not the working set
        /// names, plus the id that the XPath lookup uses to find it again.
        /// </summary>
        private string CreateUpdateXml(DataTable dt)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.WriteStartElement(UpdatesNodeType);
            writer.WriteAttributeString("DataSetName",DomainServiceDataSetName);
            writer.WriteAttributeString("DataTableName",DomainServiceDataTableName);
            writer.WriteAttributeString("id",UpdateID);

            // WriteRaw inserts the already built fragment as is, so its escaped values are not
            // encoded a second time.
            writer.WriteRaw(CreateUpdateInnerXml(dt));
    
            writer.WriteEndElement();
            writer.Close();
            return sw.ToString();
        }

        /// <summary>
        /// Produces a fragment with several top-level elements, which is why it is inserted with
        /// WriteRaw or assigned to InnerXml instead of being loaded as a document. For an update it
        /// holds GetCommand, then UpdateCommand, then one UpdateRow per kept row.
        /// </summary>
        private string CreateUpdateInnerXml(DataTable dt)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);

            // GetCommand lists DomainServiceDataSetName as its return parameter and UpdateCommand
            // lists the same name as its input parameter, so both commands refer to the same data
            // set.
            writer.WriteStartElement("GetCommand");
            writer.WriteAttributeString("Service",DomainServiceName);
            writer.WriteAttributeString("Command",GetCommand);
            writer.WriteStartElement("ReturnParams");
            writer.WriteStartElement("ReturnParam");
            writer.WriteAttributeString("Name", DomainServiceDataSetName);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("UpdateCommand");
            writer.WriteAttributeString("Service",DomainServiceName);
            writer.WriteAttributeString("Command",UpdateCommand);
            writer.WriteStartElement("InputParams");
            writer.WriteStartElement("InputParam");
            writer.WriteAttributeString("Name", DomainServiceDataSetName);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            
            // Every row is written except deleted rows, whose values cannot be read. For each row,
            // all columns of the table are included.
            foreach (DataRow row in dt.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                WriteUpdate(row,writer);                
            }

            writer.Close();
            return sw.ToString();
        }

        /// <summary>
        /// Each column becomes a child element named after the column and holding ToString of the
        /// row's value; a DBNull value gives an empty string, so null and empty text are written
        /// alike.
        /// </summary>
        private void WriteUpdate(DataRow row,XmlTextWriter writer)
        {
            writer.WriteStartElement(UpdateNodeType);
            foreach (DataColumn dc in row.Table.Columns)
            {
                writer.WriteElementString(dc.ColumnName,row[dc].ToString());
            }
            writer.WriteEndElement();
        }

        private void UpdateNode(XmlNode updateNode,DataTable dt)
        {
            // Replacing InnerXml drops all earlier commands and rows, so the node then holds
            // exactly the current table; the id attribute is left untouched because it already
            // matched.
            updateNode.InnerXml = CreateUpdateInnerXml(dt);

            // Each attribute is set in place when present, or created from the node's owner
            // document when missing, because an attribute must belong to the same document as its
            // element.
            XmlAttribute dataSetAttr = updateNode.Attributes["DataSetName"];

            if (dataSetAttr == null)
            {
                dataSetAttr = updateNode.OwnerDocument.CreateAttribute("DataSetName");
                dataSetAttr.InnerText = DomainServiceDataSetName;
                updateNode.Attributes.Append(dataSetAttr);
            }
            else
            {
                dataSetAttr.InnerText = DomainServiceDataSetName;
            }

            XmlAttribute dataTableAttr = updateNode.Attributes["DataTableName"];
            if (dataTableAttr == null)
            {
                dataTableAttr = updateNode.OwnerDocument.CreateAttribute("DataTableName");
                dataTableAttr.InnerText = DomainServiceDataTableName;
                updateNode.Attributes.Append(dataTableAttr);
            }
            else
            {
                dataTableAttr.InnerText = DomainServiceDataTableName;
            }
        }

		#endregion

        #region Public Properties
        /// <summary>
        /// UpdatesNodeType and UpdateNodeType switch together: CT_INSERT gives InsertRows holding
        /// InsertRow elements, and every other value gives UpdateRows holding UpdateRow, the same
        /// outer names the loader agent searches for.
        /// </summary>
        private string UpdatesNodeType
        {
            get
            {
                string nodeType = "UpdateRows";
                if (ConfigType == CustomFileConfigType.CT_INSERT)
                {
                    nodeType = "InsertRows";
                }
                return nodeType;
            }
        }

        private string UpdateNodeType
        {
            get
            {
                string nodeType = "UpdateRow";
                if (ConfigType == CustomFileConfigType.CT_INSERT)
                {
                    nodeType = "InsertRow";
                }

                return nodeType;
            }
        }

        public string DataSetName
        {
            get { return this._dataSetName; }
            set { this._dataSetName = value; }
        }

        public string DataTableName
        {
            get { return this._dataTableName; }
            set { this._dataTableName = value; }
        }

        public string FileAbbreviation
        {
            get { return this._fileAbbreviation; }
            set { this._fileAbbreviation = value; }
        }

        public string UpdateID
        {
            get { return this._updateID; }
            set { this._updateID = value; }
        }

        public string DomainServiceName
        {
            get { return this._domainServiceName; }
            set { this._domainServiceName = value; }
        }

        public string GetCommand
        {
            get { return this._getDataCommand; }
            set { this._getDataCommand = value; }
        }

        public string UpdateCommand
        {
            get { return this._updateDataCommand; }
            set { this._updateDataCommand = value; }
        }

        public string DomainServiceDataSetName
        {
            get { return this._serviceDataSetName; }
            set { this._serviceDataSetName = value; }
        }

        public string DomainServiceDataTableName
        {
            get { return this._serviceDataTableName; }
            set { this._serviceDataTableName = value; }
        }

        public CustomFileConfigType ConfigType
        {
            get { return this._updateType; }
            set { this._updateType = value; }
        }
        #endregion

        #region Private Fields

        private CustomFileConfigType _updateType;
        private string _dataSetName = "";
        private string _dataTableName = "";
        private string _fileAbbreviation = "";
        private string _updateID = "";
        private string _domainServiceName = "";
        private string _getDataCommand = "";
        private string _updateDataCommand = "";
        private string _serviceDataSetName = "";
        private string _serviceDataTableName = "";
        
        #endregion
	}
}
