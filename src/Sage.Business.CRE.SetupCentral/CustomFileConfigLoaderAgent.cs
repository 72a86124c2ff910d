/*
 * Builds a data table through the data folder configuration service, then fills it from the saved
 * custom file configuration, and leaves the result in the working set. OnActivate asks
 * BuildDataTable for a data set and, for inserts, adds one blank row. It then looks up the
 * UpdateRows or InsertRows node whose id is UpdateID and passes that node, with the data set, to a
 * shared XML insert or update command. Only then is the table renamed to DataTableName and the
 * data set stored under DataSetName.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Xml;
using Sage.Diagnostics;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Business.AOF;
using Sage.Data.CRE;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Loads the custom file configuration for a data file into a data set in the working set.
    /// </summary>
    public class CustomFileConfigLoaderAgent : Agent
    {
        public CustomFileConfigLoaderAgent() : base()
        {
        }

        #region Agent Overrides

        protected override void OnActivate()
        {
            // Every string setting must be non-empty and Columns must hold at least one name
            // before anything is built; ConfigType is not checked, so any value other than
            // CT_INSERT behaves as an update.
            ArgumentValidator.ValidateNonEmptyString(DataSetName, "DataSetName", this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DataTableName, "DataTableName", this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(FileAbbreviation, "FileAbbreviation", this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(UpdateID, "UpdateID", this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(SourceTableName, "SourceTableName", this.GetType().ToString());
            ArgumentValidator.ValidateMinIntegerValue(Columns.Count, "Columns", this.GetType().ToString(), 1);
            ArgumentValidator.ValidateNonEmptyString(DomainServiceDataSetName, "DomainServiceDataSetName",this.GetType().ToString());
            ArgumentValidator.ValidateNonEmptyString(DomainServiceDataTableName, "DomainServiceDataTableName",this.GetType().ToString());

            // The service receives DomainServiceDataTableName under the DataTableName key, so the
            // table it builds carries the service's name rather than this agent's DataTableName.
            Hashtable parms = new Hashtable();
            parms.Add("TableColumns",Columns);
            parms.Add("SourceTableName",SourceTableName);
            parms.Add("DataSetName",DataSetName);
            parms.Add("DataTableName",DomainServiceDataTableName);

            // When the working set already holds a data set under DataSetName, it is handed to the
            // service keyed by DomainServiceDataSetName.
            if (this.workingSet.Contains(DataSetName))
            {
                parms.Add(DomainServiceDataSetName, workingSet.GetValue(DataSetName));
            }

            EntityService svc = new EntityService((AccountingConnectionInfo)EntityService.GetDefaultConnection(workingSet));
            Hashtable ht = svc.ExecuteAndReturn("DataFolderConfigurationService:BuildDataTable",parms,DataSetName);
            DataSet ds = (DataSet)ht[DataSetName];
            DataTable dt = ds.Tables[DomainServiceDataTableName];

            dt.BeginLoadData();
            
            // For inserts the table starts with one empty row, and AcceptChanges moves its
            // RowState from Added to Unchanged.
            if (ConfigType == CustomFileConfigType.CT_INSERT)
            {
                dt.Rows.Add(dt.NewRow());
                dt.AcceptChanges();
            }

            //load the file config
            XmlNode fileConfig = FileConfiguration.GetCustomConfiguration(FileAbbreviation);
            // GetCustomConfiguration returns null when no custom file exists for the abbreviation,
            // and a missing node is skipped too; in both cases the table holds only what
            // BuildDataTable produced plus any blank insert row.
            if (fileConfig != null)
            {
                // For example, with CT_INSERT and UpdateID "Main" the XPath is
                // //InsertRows[@id="Main"], which matches the first such node anywhere in the
                // document.
                XmlNode updateNode = fileConfig.SelectSingleNode(string.Format("//{0}[@id=\"{1}\"]",UpdatesNodeType,UpdateID));
                if (updateNode != null)
                {
                    // The build parameters are cleared and reused, so the command receives only
                    // the XML node, under a key chosen by ConfigType, and the data set under
                    // DomainServiceDataSetName.
                    parms.Clear();
                    parms.Add(WorkingSetNodeName,updateNode);
                    parms.Add(DomainServiceDataSetName,ds);
                    svc.Execute(CommandName,parms);
                }
            } 

            dt.EndLoadData();
            // Renaming waits until BuildDataTable and the XML command have both used the data set
            // with the table under the service's name; the data set stored in the working set
            // exposes it as DataTableName.
            ds.Tables[DomainServiceDataTableName].TableName = DataTableName;
            this.workingSet.SetValue(DataSetName,ds);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// CommandName, WorkingSetNodeName and UpdatesNodeType switch together on ConfigType: an
        /// insert configuration reads InsertRows, passes InsertRowsNode and runs
        /// SimpleInsertFromXml, and every other value uses the Update forms.
        /// </summary>
        private string CommandName
        {
            get
            {
                string cmdName = "SharedBusinessCommands:SimpleUpdateFromXml";
                if (ConfigType == CustomFileConfigType.CT_INSERT)
                {
                    cmdName = "SharedBusinessCommands:SimpleInsertFromXml";
                }
                return cmdName;
            }
        }

        private string WorkingSetNodeName
        {
            get
            {
                string nodeName = "UpdateRowsNode";
                if (ConfigType == CustomFileConfigType.CT_INSERT)
                {
                    nodeName = "InsertRowsNode";
                }
                return nodeName;
            }
        }

        public string SourceTableName
        {
            get { return this._sourceTableName; }
            set { this._sourceTableName = value; }
        }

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

        /// <summary>
        /// Columns has no setter; callers add names to the collection created with the agent, and
        /// it is sent to the service as TableColumns.
        /// </summary>
        public StringCollection Columns
        {
            get { return this._dataTableColumnNames; }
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
        private string _sourceTableName = "";
        private string _dataSetName = "";
        private string _dataTableName = "";
        private string _fileAbbreviation = "";
        private string _updateID = "";
        private StringCollection _dataTableColumnNames = new StringCollection();
        private string _serviceDataSetName = "";
        private string _serviceDataTableName = "";
        
        #endregion
    }
}
