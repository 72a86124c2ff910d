/*
 * Seeds custom pick lists in the accounting company from the setup XML, but only where a list
 * still holds nothing except its default entry. On activation it walks every setup task's
 * configuration. It handles inline CustomList nodes first, then Reference nodes that name further
 * XML files in the task configuration folder. Each list is filtered by optional culture and
 * application and checked for user additions. It is then optionally emptied, filled through a
 * SimpleInsertFromXml service call and saved.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Resources;

using Sage.Business;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral 
{
	  /// <summary>
	  /// Establish Custom List Settings
	  /// </summary>
	  public class EstablishCustomListsElement : NonUIElementsBase 
	  {
		    /// <summary>
		    /// Supplies the setup task list and the XML for each task.
		    /// </summary>
		    private ConfigurationService _config = new ConfigurationService();

		    public EstablishCustomListsElement(object oWorkingSet) : base(oWorkingSet)
		    {
		    }
	  		
		    #region Public/Protected Methods

		    /// <summary>
		    /// Applies the custom lists when the element becomes active.
		    /// </summary>
		    public override bool OnElementActivate()
		    {
			      Cursor cursor = Cursor.Current;
			      Cursor.Current = Cursors.WaitCursor;
			      InitializeCustomLists(null,null);
			      Cursor.Current = cursor;
			      return base.OnElementActivate ();
		    }

		    #endregion

		    #region Private Methods

		    /// <summary>
		    /// Setup custom lists
		    /// </summary>
		    private void InitializeCustomLists(Object sender, Sage.Business.Shared.WorkerEventArgs args)
		    {
			      // Iterate through setup task configurations
			      foreach (string taskID in _config.SetupTasks)
			      {
				        // Process custom lists for each task configuration
				        ProcessCustomListsForTask(taskID);
			      }
		    }

		    /// <summary>
		    /// Inline lists are handled before referenced files. A referenced list for a field code
		    /// that was already seeded inline is applied only if that list still passes the
		    /// default-only check.
		    /// </summary>
		    private void ProcessCustomListsForTask(string taskID)
		    {
			      // Get the task node for this task id
			      XmlNode taskNode = _config.GetTaskConfiguration(taskID);
			      if (taskNode != null)
			      {
				        // Get all custom list nodes
				        XmlNodeList customListNodeList = taskNode.SelectNodes("//CustomLists/CustomList");
				        if (customListNodeList != null && customListNodeList.Count>0)
				        {
					          // Iterate through custom lists
					          foreach (XmlNode customListNode in customListNodeList)
					          {
						            ProcessCustomList(customListNode);
					          }
				        }

				        // Get all custom list reference nodes
				        XmlNodeList customListRefNodeList = taskNode.SelectNodes("//CustomLists/Reference");
				        if (customListRefNodeList != null && customListRefNodeList.Count > 0)
				        {
					          // Iterate through custom list references
					          foreach (XmlNode customListRefNode in customListRefNodeList)
					          {
						            ProcessCustomListReference(customListRefNode);
					          }
				        }
			      }
		    }

		    /// <summary>
		    /// Filespec is resolved against ConfigurationService.TaskConfigurationFolder. A missing
		    /// or empty attribute, or a file that does not exist, is skipped without notice; a file
		    /// that fails to parse throws from Load.
		    /// </summary>
		    private void ProcessCustomListReference(XmlNode referenceNode)
		    {
			      XmlNodeReader reader = new XmlNodeReader(referenceNode);
			      reader.MoveToContent();

			      if (reader["Filespec"] != null && reader["Filespec"] != String.Empty)
			      {
				        string fileSpec = Path.Combine(ConfigurationService.TaskConfigurationFolder, reader["Filespec"]);
				        if (File.Exists(fileSpec))
				        {
					          XmlDocument customListDoc = new XmlDocument();
					          customListDoc.Load(fileSpec);

					          // //CustomList matches list nodes at any depth in the referenced
					          // file.
					          XmlNodeList customListNodes = customListDoc.SelectNodes("//CustomList");
					          foreach (XmlNode node in customListNodes)
					          {
						            this.ProcessCustomList(node);
					          }
				        }
			      }
		    }

		    private void ProcessCustomList(XmlNode customListNode)
		    {
			      XmlNodeReader customListReader = new XmlNodeReader(customListNode);
			      customListReader.MoveToContent();

			      // The culture and application filters run before any database access, so a
			      // skipped list makes no formatting call.
			      if (CustomListAppliesForCurrentCulture(customListReader) && CustomListApplicationInstalled(customListReader))
			      {
				        // Get the custom list and validate the default list only contains the default value
				        int fieldCode = XmlConvert.ToInt32(customListReader["FieldCode"]);
				        FormattingService fs = new FormattingService(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
				        DataTable customList = fs.GetCustomListForFieldCode(fieldCode);
				        // A list that is not returned, or that already holds user entries, is left
				        // unchanged.
				        if (customList != null && ListOnlyContainsDefault(customList, customListReader["Default"]))
				        {
					          // If specified, delete default list item
					          if (customListReader["DeleteDefault"] != null && XmlConvert.ToBoolean(customListReader["DeleteDefault"]))
					          {
						            // Clearing also removes the default row, so the inserted rows
						            // become the only items.
						            customList.Rows.Clear();
					          }
					          // Find insert rows node for this list
					          XmlNode insertRowsNode = customListNode.SelectSingleNode(".//InsertRows");
					          // Without an InsertRows node nothing is inserted and the list is not
					          // saved, even if DeleteDefault cleared it in memory.
					          if (insertRowsNode != null)
					          {
						            XmlNodeReader insertRowsNodeReader = new XmlNodeReader(insertRowsNode);
						            insertRowsNodeReader.MoveToContent();

						            //
						            // Process Custom List Insert
						            //
						            Hashtable passes = new Hashtable();
						            // The table is passed under the name given by the
						            // DataTableName attribute, together with the raw InsertRows
						            // node for the service to read.
						            passes.Add(insertRowsNodeReader["DataTableName"], customList);
						            passes.Add("InsertRowsNode", insertRowsNode);
						            ServiceProxy serviceProxy = new ServiceProxy(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()), "Setup Central");
						            serviceProxy.Execute("SharedBusinessCommands:SimpleInsertFromXml", passes);
						            
						            // save custom list
						            fs.SaveCustomLists(customList);
					          }
				        }
			      }
		    }

		    #region Local Helper Functions

		    /// <summary>
		    /// Only insert list on first run
		    /// </summary>
		    private static bool ListOnlyContainsDefault(DataTable customList, string defaultName)
		    {
			      // A null table counts as holding only the default.
			      bool result = true;
			      if (customList != null)
			      {
				        //Check for any id's larger than 1, these are user inserted
				        DataRow[] rows = customList.Select("Id>1");
				        // Any row with an Id above 1 is treated as user-added, and that makes the
				        // list ineligible.
				        result = (rows.Length == 0);
				        //Make sure that the only list item is the same as the desired defaultName
				        if (result)
				        {
					          // Example: with Default "None" and one row, Id 1 "None", the filter
					          // finds 1 of 1 rows and the list passes. Rows Id 0 "None" and Id 1
					          // "Other" give 1 of 2, so the list fails. An empty table passes with
					          // 0 of 0. Single quotes in the name are doubled to suit the filter
					          // syntax.
					          rows = customList.Select(String.Format("Description='{0}'", (defaultName ?? String.Empty).Replace("'", "''")));
					          result = (rows.Length == customList.Rows.Count);
				        }
			      }
			      return result;
		    }

		    /// <summary>
		    /// A missing or empty Culture passes; otherwise the attribute must equal the thread
		    /// culture name exactly.
		    /// </summary>
		    private static bool CustomListAppliesForCurrentCulture(XmlNodeReader customListReader)
		    {
			      bool result = true;
			      if (customListReader["Culture"] != null && customListReader["Culture"] != String.Empty)
			      {
				        result = (Thread.CurrentThread.CurrentCulture.Name == customListReader["Culture"]);
			      }
			      return result;
		    }

		    /// <summary>
		    /// A missing or empty Application passes; otherwise the cached installed check decides.
		    /// </summary>
		    private static bool CustomListApplicationInstalled(XmlNodeReader customListReader)
		    {
			      bool result = true;
			      if (customListReader["Application"] != null && customListReader["Application"] != String.Empty)
			      {
				        result = ConfigurationCheckUtilities.AppIsInstalled(customListReader["Application"]);
			      }
			      return result;
		    }

		    #endregion

		    #endregion
	  }
}
