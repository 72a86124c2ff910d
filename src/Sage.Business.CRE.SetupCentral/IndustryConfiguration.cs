using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Data;
using Sage.Configuration;
using Sage.Data.CRE;
using Sage.Data.AOF;
using Sage.Data.MetaData;
using Sage.Business.AOF;
using Sage.Diagnostics;
using Sage.CRE.GeneralLedger.Public;

namespace Sage.Business.CRE.SetupCentral
{
    /// <summary>
    /// Encapsulation of the presence and use of industry configuration settings
    /// </summary>
    public class IndustryConfiguration
    {
        /// <summary>
        /// Gets the Industries list
        /// </summary>
        public DataTable Industries { get { return GetIndustries(); } }

        /// <summary>
        /// Gets a list of account lists for viewing
        /// </summary>
        public DataSet AccountLists { get { return GetAccountLists(); } }

        /// <summary>
        /// Gets a list of cost code lists for viewing.
        /// </summary>
        public DataSet CostCodeLists { get { return GetCostCodeLists(); } }

        /// <summary>
        /// Get a list of cost code structures for viewing
        /// </summary>
        public DataSet ExampleCostAccountLists { get { return GetExampleCostAccountLists(); } }

        /// <summary>
        /// Gets the path to the root folder where industry reference files reside
        /// </summary>
        public static string ReferenceFilesBasePath { get { return IndustryConfigFolder; } }

        /// <summary>
        /// Gets the XmlNode for the IndustryConfiguration node of the
        /// selected industry configuration XML file
        /// </summary>
        public XmlNode IndustryConfigNode
        {
            get
            {
                // Stays null when the selected industry file does not exist, so callers that chain
                // SelectSingleNode onto this property will throw in that case.
                XmlDocument selectedIndustryConfig = null;
                // SelectedIndustryFile falls back to Other.xml when no industry is selected or no
                // industry's Id matches the stored value.
                string selectedIndustryPath = Path.Combine(IndustryConfigFolder, SelectedIndustryFile);
                if (File.Exists(selectedIndustryPath))
                {
                    selectedIndustryConfig = new XmlDocument();
                    // The file is reloaded from disk on every read of this property; nothing here
                    // caches the document.
                    selectedIndustryConfig.Load(selectedIndustryPath);
                }
                return selectedIndustryConfig;
            }
        }

		/// <summary>
		/// Gets/Sets the currently selected Industry
		/// </summary>
		public string SelectedIndustry
		{
			// The value is kept in the database folder settings under
			// IndustrySettings/SelectedIndustry, so it outlives this instance.
			get { return _dfs.DataStore.GetValue(_industrySettingsPath, _selectedIndustryKey); }
			set { _dfs.DataStore.SetValue(_industrySettingsPath, _selectedIndustryKey, value); }
		}

        /// <summary>
        /// Retrieves the currently configured file configuration node for the given file.
        /// </summary>
        /// <param name="strFileAbbr">Abbreviation of the file for which the file configuration is requested.</param>
        /// <returns>FileConfiguration node of the currently configured Industry configuration, if it exists; otherwise, null.</returns>
        public XmlNode GetFileConfiguration(string strFileAbbr)
        {
            ArgumentValidator.ValidateNonEmptyString(strFileAbbr, "file abbreviation", this.GetType().Name);

            // The abbreviation goes into the XPath as is, so an abbreviation that contains a
            // single quote breaks the expression.
            string strNodePath = string.Format("//FileConfiguration[@Abbreviation='{0}']", strFileAbbr);
            // Throws when the selected industry file is missing, because IndustryConfigNode is
            // then null.
            return IndustryConfigNode.SelectSingleNode(strNodePath);
        }

        /// <summary>
        /// This will merge the referenced GL account format file information into the current account format settings
        /// </summary>
        /// <param name="accountingConnection">The accounting connection info</param>
        public void ApplyAccountFormat(IConnectionInfo accountingConnection)
        {
            ApplyFormat(accountingConnection, "//AccountFormat/Reference", "", GLServiceConstants.AccountCustomFieldCode);
        }
        /// <summary>
        /// This will merge the referenced job format file information into the current job format settings
        /// </summary>
        /// <param name="accountingConnection">The accounting connection info</param>
        /// <param name="strFormatId">The format id of the job format to apply</param>
        /// <remarks>Currently we are deleting any existing existing predefined job formats before adding new rows</remarks>
        public void ApplyJobFormat(IConnectionInfo accountingConnection, string strFormatId)
        {
			// Job and contract formats read the same JobFormats reference; only the internal node
			// path and the field code tell them apart.
			ApplyFormat(accountingConnection, "//JobFormats/" + strFormatId, "//JobFormat", 16);
		}
		/// <summary>
		/// This will merge the referenced cost code format file information into the current cost code format settings
		/// </summary>
		/// <param name="accountingConnection">The accounting connection info</param>
		/// <param name="strFormatId">The format id of the cost code format to apply</param>
		/// <remarks>Currently we are deleting any existing existing predefined cost code formats before adding new rows</remarks>
		public void ApplyCostCodeFormat(IConnectionInfo accountingConnection, string strFormatId)
		{
			// With an empty internal node path, the InsertRows or UpdateRows lookup becomes a
			// search of the whole format document.
			ApplyFormat(accountingConnection, "//CostCodeFormats/" + strFormatId, "", 18);
		}

		/// <summary>
		/// This will merge the referenced contract format file information into the current contract format settings
		/// </summary>
		/// <param name="accountingConnection">The accounting connection info</param>
		/// <param name="strFormatId">The format id of the contract format to apply</param>
		/// <remarks>Currently we are deleting any existing existing predefined contract formats before adding new rows</remarks>
		public void ApplyContractFormat(IConnectionInfo accountingConnection, string strFormatId)
		{
			// Uses the JobFormats reference on purpose; the ContractFormat internal path picks the
			// contract definition out of that same file.
			ApplyFormat(accountingConnection, "//JobFormats/" + strFormatId, "//ContractFormat", 303);
		}

        /// <summary>
        /// Retrieves the structure of all known lists for display in the Wizard
        /// </summary>
        private DataSet GetAccountLists()
        {
            // The lists are built and cleaned once per instance; a later change to the selected
            // industry does not rebuild them.
            if (_accountLists == null)
            {
                _accountLists = new DataSet();

                // After parsing, the Account table may be absent if no list held rows or every
                // node failed to parse, which is why the next check is there.
                ParseNodeLists(_accountLists, "AccountLists", "AccountList");

                // Validate the Account table
                if (_accountLists.Tables.Contains("Account"))
                {
                    DataTable dataTable = _accountLists.Tables["Account"];

                    // Account List Reference files should be pre-validated themselves before accepting 
                    // them, but in cases of file tampering, this will not matter.

                    //We aren't always guaranteed to have these columns so create them if they don't exist
                    EnsureAllColumns(dataTable, new string[] { "Account", "Title", "AccountType", "AccountTypeEnum" });

                    // Validate values against metadata
                    // Since any + all columns can have invalid data, we create a mapping from column 
                    // name -> metadata column name.  If the column names are the same, then use a 1:1 
                    // hashtable, otherwise map differently.
                    System.Collections.Hashtable map = new System.Collections.Hashtable();
                    // Maps list column names to GLM_MASTER_BASE_ACCOUNT metadata names;
                    // AccountType is left out, so it is only checked as a required field and never
                    // against metadata.
                    map.Add("Account", "BSBASE");
                    map.Add("Title", "BSTITLE");
                    map.Add("AccountTypeEnum", "BSTYPE");

                    // Validate the lists against the metadata (and the special required field rules)
                    ValidateLists(_accountLists.Tables["Account"], "AccountList_ID", "Account", map,
                        new string[] { "Account", "Title", "AccountType", "AccountTypeEnum" },
                        "GLM_MASTER_BASE_ACCOUNT");

                }
            }

            return _accountLists;
        }

        /// <summary>
        /// Retrieve the structure of all known cost code lists for display in the Wizard.
        /// </summary>
        private DataSet GetCostCodeLists()
        {
            if (_costCodeLists == null)
            {
                _costCodeLists = new DataSet();

                // CostCode columns already carry the metadata names, so ValidateLists is passed a
                // null map and builds a 1:1 map itself.
                ParseNodeLists(_costCodeLists, "CostCodeLists", "CostCodeList");

                // Validate the Cost Code table
                if (_costCodeLists.Tables.Contains("CostCode"))
                {
                    DataTable dataTable = _costCodeLists.Tables["CostCode"];
                    // The required fields are SPHASE and SPDESC, while the other columns only need
                    // to exist so the metadata pass can index them.
                    EnsureAllColumns(dataTable, new string[] { "SPHASE", "SPDESC",
                        "SPGPHAS", "SPUDESC",
                        "SPCAT1", "SPCAT2", "SPCAT3",
                        "SPCAT4", "SPCAT5", "SPCAT6" });

                    // Validate the lists against the metadata (and the special required field rules)
                    ValidateLists(_costCodeLists.Tables["CostCode"], "CostCodeList_ID", "SPHASE", null, new string[] { "SPHASE", "SPDESC" }, "JCM_MASTER_STANDARD_COST_CODE");

                }
            }

            return _costCodeLists;
        }

        private static void EnsureAllColumns(DataTable dt, string[] columnNames)
        {
            foreach (string col in columnNames)
                EnsureColumn(dt, col);
        }

        private static void EnsureColumn(DataTable dt, string colName)
        {
            if (!dt.Columns.Contains(colName))
                dt.Columns.Add(colName);
        }

        /// <summary>
        /// Retrieves the example cost account lists
        /// </summary>
        private DataSet GetExampleCostAccountLists()
        {
            if (_exampleCostAccountLists == null)
            {
                _exampleCostAccountLists = new DataSet();
                // Example lists are parsed but never trimmed, de-duplicated or checked against
                // metadata.
                ParseNodeLists(_exampleCostAccountLists, "ExampleCostAccountLists", "AccountList");
            }

            return _exampleCostAccountLists;
        }

        /// <summary>
        /// Retrieve all of a type of list information from a loaded configuration document.  
        /// We allow embedded references to external lists.
        /// </summary>
        /// <param name="ds">The dataset to fill with import lists.</param>
        /// <param name="rootNodeType">The name of the XML Node, which contains the import lists.</param>
        /// <param name="listNodeType">The name of the individual list nodes.</param>
        private void ParseNodeLists(DataSet ds, string rootNodeType, string listNodeType)
        {
			// Load Industry File that contains the AccountList reference
	        XmlDocument xDoc = new XmlDocument();
	        string industryConfigPath = Path.Combine(IndustryConfigFolder, SelectedIndustryFile);
	        // Throws if the selected industry file is missing, and the SelectSingleNode result is
	        // used without a null check, so a file without the root node throws too.
	        xDoc.Load(industryConfigPath);

			// Find all Account List Nodes within the AccountLists parent node
			XmlNode allListsNode = xDoc.SelectSingleNode(String.Format("//{0}", rootNodeType));
	        // Only direct children are taken here, whereas lists inside referenced files are found
	        // at any depth.
	        XmlNodeList listNodeList = allListsNode.SelectNodes(String.Format("./{0}", listNodeType));

			foreach (XmlNode listNode in listNodeList)
				AddRecordsFromNode(ds, listNode);

			//Now check for any external file definitions in a "Reference" node
	        XmlNodeList referenceNodeList = allListsNode.SelectNodes("./Reference");
	        // Every Reference node must carry a Filespec attribute or the indexer returns null and
	        // the read throws.
	        foreach (XmlNode referenceNode in referenceNodeList)
	        {
				//Find the Account List Nodes from the external file
		        string fileSpec = referenceNode.Attributes["Filespec"].InnerText;
		        if (fileSpec.Length > 0)
		        {
			        // Filespec may hold wildcards, and every matching file in the industry folder
			        // is loaded, in the order the file system returns them.
			        string[] filesToReferenceArray = Directory.GetFiles(IndustryConfigFolder, fileSpec);

			        foreach (string fileToReference in filesToReferenceArray)
			        {
				        XmlDocument refDoc = new XmlDocument();
				        refDoc.Load(fileToReference);
				        // All rows go into one DataSet, so lists from the main file and from
				        // references merge into shared tables, with the list id column keeping
				        // them apart.
				        XmlNodeList refListNodeList = refDoc.SelectNodes(String.Format("//{0}", listNodeType));
				        foreach (XmlNode listNode in refListNodeList)
					        AddRecordsFromNode(ds, listNode);
			        }
		        }
	        }
        }

        /// <summary>
        /// Adds records to the dataset from the listed node.
        /// </summary>
        /// <param name="ds">The dataset to be filled.</param>
        /// <param name="node">The node containing the &lt;xs:schema&gt; and associated nodes to the appended.</param>
        private static void AddRecordsFromNode(DataSet ds, XmlNode node)
        {
            XmlNodeReader nr = new XmlNodeReader(node);
            try
            {
                // ReadXml infers or reads the schema from each node, so later lists can add
                // columns to tables that earlier lists created.
                ds.ReadXml(nr);
            }
            catch
            {
                // A node that fails to parse is logged and skipped, so one bad list does not stop
                // the others from loading.
                EventLogger.WriteMessage(typeof(IndustryConfiguration).ToString(), string.Format("IndustryConfiguration failed to parse the following XmlNode for providing list information:\n\n{0}", node.Name), MessageType.Warning);
            }
        }

        /// <summary>
        /// Validates each row for a unique ID (within the column group I.E. Account List) and against metadata.
        /// </summary>
        /// <param name="dt">The DataTable containing all rows for all lists.</param>
        /// <param name="listGroupColumn">The column containing an identifier that groups each row into a list.</param>
        /// <param name="uniqueIDColumn">The column name, that when sorted - has all 'unique' values.</param>
        /// <param name="columnMap">The conversion of table column names to metadata column names.</param>
        /// <param name="requiredColumns">An array of required column names.</param>
        /// <param name="metaDataTableName">The name of the metadata table to retrieve.</param>
        private void ValidateLists(DataTable dt, string listGroupColumn, string uniqueIDColumn, Hashtable columnMap, string[] requiredColumns, string metaDataTableName)
        {
            // Pull out unique values for the group identifier
            System.Collections.ArrayList GroupIDs = GetUniqueValues(dt.Rows, listGroupColumn);

            foreach (object groupID in GroupIDs)
            {
                // Find rows for this group
                DataRow[] list = dt.Select(listGroupColumn + " = " + groupID.ToString(), uniqueIDColumn + " ASC");
                if (list != null && list.Length > 0)
                {
                    // Clean up whitespace, non-printable chars
                    TrimExtraWhitespaceAndRemoveNonPrintableChars(list);

                    // Remove rows without a unique identifier, duplicate identifiers and missing required columns
                    RemoveBadRows(list, uniqueIDColumn, requiredColumns);

                    // Go through all remaining rows and remove data lengths larger than metadata contains, 
                    // and check any dropdown values are real drop down values.
                    ValidateAgainstMetadata(list, dt.Columns, columnMap, uniqueIDColumn, metaDataTableName);
                }
            }
        }

        /// <summary>
        /// Finds unique values for a column in a list of rows.
        /// </summary>
        /// <param name="rows">The rows to search.</param>
        /// <param name="columnId">The column containing potential unique values.</param>
        /// <returns>An ArrayList with all the unique values of the column.</returns>
        private static System.Collections.ArrayList GetUniqueValues(DataRowCollection rows, string columnId)
        {
            System.Collections.ArrayList rv = new System.Collections.ArrayList();

            foreach (DataRow r in rows)
            {
                // ArrayList.Contains compares with Equals, so boxed values of the same type and
                // value are treated as one group.
                if (r[columnId] != DBNull.Value && !rv.Contains(r[columnId]))
                    rv.Add(r[columnId]);
            }

            return rv;
        }

        /// <summary>
        /// Trims whitespace and removes all non-printable characters from each column in a list of rows.
        /// </summary>
        /// <param name="rows">The rows to search.</param>
        private static void TrimExtraWhitespaceAndRemoveNonPrintableChars(DataRow[] rows)
        {
            foreach (DataRow r in rows)
            {
                foreach (DataColumn c in r.Table.Columns)
                {
                    if (c.DataType == typeof(string))
                    {
                        // A DBNull in a string column becomes an empty string here, so the
                        // required-field checks then see an empty value instead of a null.
                        r[c] = RemoveNonPrintableChars(r[c].ToString().Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Removes all non-printable characters from a string.
        /// </summary>
        /// <param name="rawString">The string containing non-printable characters.</param>
        /// <returns>A string that has all non-printable characters removed.</returns>
        private static string RemoveNonPrintableChars(string rawString)
        {
            string cleanString = "";
            for (int i = 0; i < rawString.Length; i++)
            {
                if (!BadChar(Convert.ToInt32(rawString[i])))
                {
                    // Builds the result by repeated concatenation, which is quadratic in length;
                    // that is acceptable only for short field values.
                    cleanString += rawString[i];
                }
            }
            return cleanString;
        }

        /// <summary>
        /// Checks an integer value for non-printable characters.
        /// </summary>
        /// <param name="c">The integer value representing a character.</param>
        /// <returns>Returns true if the character is not printable.</returns>
        private static bool BadChar(int c)
        {
            // Removes controls 0–8, 14–26 and 28–31, plus every code from 127 up, which also drops
            // all non-ASCII letters. Tab, LF, VT, FF, CR and ESC (27) are kept.
            if ((c >= 0 && c <= 8) || (c >= 14 && c <= 26) || (c >= 28 && c <= 31) || c >= 127)
                return true; //non-printable

            return false;
        }

        /// <summary>
        /// Removes rows that do not have a unique identifier (missing, duplicate,..) or required fields missing.
        /// </summary>
        /// <param name="rows">The rows to search.</param>
        /// <param name="uniqueIDColumn">The name of the column containing the 'unique identifier'.</param>
        /// <param name="requiredFields">An array of required fields to check.</param>
        private static void RemoveBadRows(DataRow[] rows, string uniqueIDColumn, string[] requiredFields)
        {
            System.Collections.ArrayList sawTheseIDs = new System.Collections.ArrayList();
            foreach (DataRow r in rows)
            {
                // Delete rows with an ID that we have seen before, or don't have at all
                if (r[uniqueIDColumn] == DBNull.Value || r[uniqueIDColumn].ToString() == string.Empty || sawTheseIDs.Contains(r[uniqueIDColumn]))
                    r.Delete();
                // Delete rows that don't have a required value.
                else if (RowMissingRequiredField(r, requiredFields))
                    r.Delete();
                else
                    sawTheseIDs.Add(r[uniqueIDColumn]);
            } // each row
        }

        private static bool RowMissingRequiredField(DataRow row, string[] requiredFields)
        {
            bool bMissing = false;
            foreach (string column in requiredFields)
            {
                // A required column missing from the table would throw here, which is why the
                // callers add all required columns first.
                if (row[column] == DBNull.Value || row[column].ToString() == string.Empty)
                {
                    bMissing = true;
                    break;
                }
            }
            return bMissing;
        }

        /// <summary>
        /// Removes data according to the metadata.
        /// </summary>
        /// <param name="rows">The rows to operate on.</param>
        /// <param name="tableColumns">The columns of the table the rows belong to.</param>
        /// <param name="columnMap">The mapping of columns to metadata.</param>
        /// <param name="uniqueIDColumn">The unique identifier column.  If a column we're trying to pare down is the unique id column, then remove the row all together.</param>
        /// <param name="metaDataTableName">The metatable name to retrieve.</param>
        private void ValidateAgainstMetadata(DataRow[] rows, DataColumnCollection tableColumns, Hashtable columnMap, string uniqueIDColumn, string metaDataTableName)
        {
            // 1:1 if no special map was set.
            if (columnMap == null)
            {
                // Built from every table column, so on the 1:1 path even the list id columns are
                // looked up in the metadata and skipped when not found.
                columnMap = new Hashtable();
                foreach (DataColumn c in tableColumns)
                    columnMap.Add(c.ColumnName, c.ColumnName);
            }

            foreach (DataRow r in rows)
            {
                // Any exception on a row, including reading a row that was already deleted,
                // deletes that row. Deleting a row that was already deleted or removed does
                // nothing, so such a row stays out of the list.
                try
                {
                    // Check each column
                    foreach (string tableColumnName in columnMap.Keys)
                    {
                        // Ignore null columns
                        if (r[tableColumnName] != DBNull.Value)
                        {
                            // Fetches the metadata table again for every cell through the loader;
                            // any caching happens inside MetaDataLoader.
                            IDataField metaField = GetFieldInfo(metaDataTableName, columnMap[tableColumnName].ToString());
                            if (metaField != null)
                            {
                                // If it's a string column, trim off extra characters
                                if (metaField.DataType == typeof(string))
                                {
                                    if (r[tableColumnName].ToString().Length > metaField.ColumnSize)
                                    {
                                        // Except if this is our unique ID column, then we've failed: remove the row.
                                        if (tableColumnName == uniqueIDColumn)
                                            r.Delete();
                                        // Otherwise, crop off the extra characters because the metadata doesn't record/has a max character length
                                        else
                                            r[tableColumnName] = r[tableColumnName].ToString().Substring(0, metaField.ColumnSize);
                                    }
                                }
                                // If it's a dropdown (numberic column) value, verify the underlying value in the dropdown
                                else if (metaField.NumItems > 0 && metaField.ListData != null && metaField.ListData.Tables.Count > 0)
                                {
                                    // Quotes are doubled so that a value containing an apostrophe
                                    // cannot break the Select filter.
                                    DataRow[] matches = metaField.ListData.Tables[0].Select(string.Format("Id='{0}'", r[tableColumnName].ToString().Replace("'", "''")));
                                    if (matches.Length <= 0)
                                        r[tableColumnName] = metaField.InitialValue; // not found in the list - default to the initial value
                                }
                            }
                        }
                    }
                }
                catch
                {
                    r.Delete();
                }
            }
        }

        /// <summary>
        /// Returns an IDataField the meta data column with the requested name, or null if not found.
        /// </summary>
        /// <param name="metaDataTableName">The metadata table to retrieve.</param>
        /// <param name="strColumnName">The column name to search for.</param>
        /// <returns>An IDataField representing the requested column, or null if not found.</returns>
        private IDataField GetFieldInfo(string metaDataTableName, string strColumnName)
        {
			if (_metaDataLoader == null)
				_metaDataLoader = new MetaDataLoader();
            IDataField fieldInfo = null;
            IMetaDataTable tableDef = _metaDataLoader.GetMetaData(metaDataTableName, MetaDataLoader.ConnectionType.Accounting);
            if (tableDef != null)
            {
                fieldInfo = tableDef[strColumnName];
            }
            return fieldInfo;
        }

        /// <summary>
        /// Retrieve the Industries list from the folder referenced by the IndustryConfigFolder.
        /// The list is read from the xml files themselves, extracting the Id attribute.
        /// </summary>
        private DataTable GetIndustries()
        {
            if (_industries == null)
            {
                _industries = new DataTable("Industries");
                _industries.Columns.Add(new DataColumn(IndustryName_Column));
                _industries.Columns.Add(new DataColumn(IndustryId_Column));
                _industries.Columns.Add(new DataColumn(IndustryFile_Column));
                // Sort them by name.
                _industries.DefaultView.Sort = string.Format("{0} ASC", IndustryName_Column);
                // Every XML file in the folder is parsed, including reference list files; any one
                // that is malformed makes Load throw and stops the whole listing.
                string[] industryFiles = Directory.GetFiles(IndustryConfigFolder, "*.xml");

                foreach (string path in industryFiles)
                {
                    XmlDocument industryFile = new XmlDocument();
                    industryFile.Load(path);
                    XmlNodeReader nr = new XmlNodeReader(industryFile);
                    // Moves to the document element, so Name and Id are read as attributes of the
                    // root element.
                    nr.MoveToContent();

                    // Only add to the list if the reference item is there
                    if (nr["Name"] != null && nr["Name"] != string.Empty && nr["Id"] != null && nr["Id"] != string.Empty)
                        _industries.Rows.Add(new object[] { nr["Name"], nr["Id"], Path.GetFileName(path) });
                }
            }
            return _industries;
        }

        /// <summary>
        /// Gets the folder where the industry configuration files reside
        /// </summary>
        private static string IndustryConfigFolder
        {
            // This is relative to the shared configuration location, not to the application
            // directory.
            get { return Path.Combine(LibraryManager.SharedConfigLocation, "CRE\\SetupCentral\\Industries"); }
        }

        /// <summary>
        /// Gets the file name of the selected industry, or the default file if none is selected
        /// </summary>
        private string SelectedIndustryFile
        {
            get
            {
                string fileName = "Other.xml";
                if (SelectedIndustry != string.Empty)
                {
                    DataTable industries = GetIndustries();
                    if (industries != null)
                    {
                        foreach (DataRow row in industries.Rows)
                        {
                            // No break, so if two files share an Id, the last one in row order
                            // wins.
                            if (row[IndustryId_Column].ToString() == SelectedIndustry)
                                fileName = row[IndustryFile_Column].ToString();
                        }
                    }
                }
                return fileName;
            }
        }

        /// <summary>
        /// Retrieves the cascading aggregate of XmlNodes and apply them in the specified format through FormattingService.
        /// </summary>
		/// <param name="accountingConnection">The accounting connection info</param>
		/// <param name="formatReferenceXPath">The XML Node reference path in the current config for the format to apply.</param>
		/// <param name="internalNode">An internal node path - required to differentiate between the various definitions of the DataTables node.</param>
		/// <param name="fieldCode">The format key or "field code" to differentiate which type of format this is.</param>
        private static void ApplyFormat(IConnectionInfo accountingConnection, string formatReferenceXPath, string internalNode, int fieldCode)
        {
            FormattingService formatService = new FormattingService((AccountingConnectionInfo)accountingConnection);
            DataTable dt = formatService.GetSectionsForFieldCode(fieldCode);
            if (dt != null)
            {
                XmlNode formatNode = GetFormatNode(formatReferenceXPath);

                EntityService entity = new EntityService(accountingConnection);

                // If count of rows is 1, delete it, so inserts don't fail.
                if (dt.Rows.Count == 1)
                {
                    dt.Rows[0].Delete();
                    // GetFormatNode returns null when the reference or its file is missing, and
                    // this dereference then throws.
                    XmlNode insertRows = formatNode.SelectSingleNode(internalNode + "//InsertRows");
                    if (insertRows != null)
                    {
                        XmlNodeReader xmlReader = new XmlNodeReader(insertRows);
                        xmlReader.MoveToContent();

                        Hashtable InsertRowsParam = new Hashtable();
                        InsertRowsParam.Add("InsertRowsNode", insertRows);
                        // The target table name comes from the DataTableName attribute of the
                        // InsertRows node, so that attribute must match what SimpleInsertFromXml
                        // expects.
                        InsertRowsParam.Add(xmlReader["DataTableName"], dt);
                        entity.Execute("SharedBusinessCommands:SimpleInsertFromXml", InsertRowsParam);
                    }

                }
                else
                {
                    XmlNode updateRows = formatNode.SelectSingleNode(internalNode + "//UpdateRows");
                    if (updateRows != null)
                    {
                        XmlNodeReader xmlReader = new XmlNodeReader(updateRows);
                        xmlReader.MoveToContent();

                        Hashtable updateRowsParam = new Hashtable();
                        updateRowsParam.Add("UpdateRowsNode", updateRows);
                        updateRowsParam.Add(xmlReader["DataTableName"], dt);
                        entity.Execute("SharedBusinessCommands:SimpleUpdateFromXml", updateRowsParam);
                    }

                }

                // Runs after the insert or update command, so both the deleted placeholder row and
                // any changes that command made are saved.
                formatService.SaveSections(dt);
            }
        }

        private static XmlNode GetFormatNode(string formatReferenceXPath)
        {
            XmlDocument formatDocument = null;
            ConfigurationService configurationService = new ConfigurationService();
            // Reads the industry through a new ConfigurationService instead of this instance,
            // because this method is static.
            XmlNode formatReferenceNode = configurationService.Industry.IndustryConfigNode.SelectSingleNode(formatReferenceXPath);
            if (formatReferenceNode != null)
            {
                XmlNodeReader formatReferenceReader = new XmlNodeReader(formatReferenceNode);
                formatReferenceReader.MoveToContent();
                if (formatReferenceReader["Filespec"] != null && formatReferenceReader["Filespec"] != string.Empty)
                {
                    // Filespec is taken as a single file name here, not a wildcard pattern as in
                    // ParseNodeLists.
                    string formatReferencePath = Path.Combine(IndustryConfiguration.ReferenceFilesBasePath, formatReferenceReader["Filespec"]);
                    if (File.Exists(formatReferencePath))
                    {
                        formatDocument = new XmlDocument();
                        formatDocument.Load(formatReferencePath);
                    }
                }
            }
            return formatDocument;
        }

        #region Fields

        /// <summary>
        /// The string key used to store/retrieve the setting for the selected Industry
        /// </summary>
        private const string _selectedIndustryKey = "SelectedIndustry";

        /// <summary>
        /// The file path to the Industry Settings in the config file
        /// </summary>
        private const string _industrySettingsPath = "IndustrySettings";

        private DatabaseFolderSettings _dfs = new DatabaseFolderSettings();
        /// <summary>
        /// Name of the industry name column in the Industries list
        /// </summary>
        public const string IndustryName_Column = "IndustryName";

        /// <summary>
        /// Name of the industry id column in the Industries list
        /// </summary>
        public const string IndustryId_Column = "IndustryId";

        /// <summary>
        /// Name of the industry file column in the Industries list
        /// </summary>
        public const string IndustryFile_Column = "IndustryFile";

        /// <summary>
        /// Record of all the account lists.
        /// </summary>
        private DataSet _accountLists = null;

        /// <summary>
        /// A record of all the Cost Code lists
        /// </summary>
        private DataSet _costCodeLists = null;

        /// <summary>
        /// Example Cost Account Lists for illustration purposes.
        /// </summary>
        private DataSet _exampleCostAccountLists = null;

        /// <summary>
        /// A record of all the Industry references
        /// </summary>
        private DataTable _industries = null;

		MetaDataLoader _metaDataLoader;

        #endregion
    }
}
