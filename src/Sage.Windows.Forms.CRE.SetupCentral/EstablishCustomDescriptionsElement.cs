/*
 * Writes custom field descriptions from the setup XML into the accounting company's formatting
 * sections. On activation it shows a wait cursor and applies descriptions from every setup task's
 * configuration first, then from the industry configuration. An industry entry for the same field
 * code is therefore saved after a task entry and replaces it. Each entry is filtered by an
 * optional culture and an optional required application, and its description is then written to
 * section 0 of its field code.
 */
using System;
using System.Data;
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
	  /// Establish Custom Description Settings
	  /// </summary>
	  public class EstablishCustomDescriptionsElement : NonUIElementsBase 
	  {
		    /// <summary>
		    /// Supplies the setup task list, the XML for each task and the industry XML; one
		    /// instance serves the whole element.
		    /// </summary>
		    private ConfigurationService _config = new ConfigurationService();

		    public EstablishCustomDescriptionsElement(object oWorkingSet) : base(oWorkingSet)
		    {
		    }

		    #region Public/Protected Methods

		    /// <summary>
		    /// Applies the custom descriptions when the element becomes active.
		    /// </summary>
		    public override bool OnElementActivate()
		    {
			      Cursor cursor = Cursor.Current;
			      Cursor.Current = Cursors.WaitCursor;
			      InitializeCustomDescriptions(null,null);
			      Cursor.Current = cursor;
			      return base.OnElementActivate ();
		    }

		    #endregion

		    #region Private Methods

		    /// <summary>
		    /// Setup custom descriptions
		    /// </summary>
		    private void InitializeCustomDescriptions(Object sender, Sage.Business.Shared.WorkerEventArgs args)
		    {
			      // Apply application custom descriptions
			      InitializeApplicationCustomDescriptions();
			      // Apply industry custom descriptions
			      InitializeIndustryCustomDescriptions();
		    }

		    private void InitializeApplicationCustomDescriptions()
		    {
			      foreach (string taskID in _config.SetupTasks)
			      {
				        XmlNode taskNode = _config.GetTaskConfiguration(taskID);
				        if (taskNode != null)
				        {
					          // A leading // makes the XPath search the whole document the task
					          // node belongs to, not only that node.
					          ApplyCustomDescriptions(taskNode.SelectNodes("//CustomDescriptions/CustomDescription"));					
				        }
			      }
		    }

		    private void ApplyCustomDescriptions(XmlNodeList customDescriptionNodes)
		    {
			      if (customDescriptionNodes != null)
			      {
				        // One formatting service serves every entry in the list; a null list means
				        // nothing is read or saved.
				        FormattingService fs = new FormattingService(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
				        XmlNodeReader reader;
				        foreach (XmlNode customDescNode in customDescriptionNodes) 
				        {
					          reader = new XmlNodeReader(customDescNode);
					          reader.MoveToContent();

					          // An entry is skipped unless it matches the culture, its application
					          // is installed and it has both FieldCode and Description attributes.
					          // FieldCode must parse as an integer, or XmlConvert throws.
					          if (CustomDescriptionAppliesForCurrentCulture(reader) && RequiredApplicationIsInstalled(reader) && reader["FieldCode"] != null && reader["Description"] != null)
					          {
						            //Get a list of all sections as a DataTable.
						            int fieldCode = XmlConvert.ToInt32(reader["FieldCode"]);
						            // Example: FieldCode 101 fetches every section of field 101.
						            // Only the Section=0 row gets the new text, and the whole
						            // table is saved back even when no such row exists.
						            DataTable sectionsTable = fs.GetSectionsForFieldCode(fieldCode);
						            //Lookup the first row for the main section of the field (i.e. - Section = 0)
						            DataRow[] rows = sectionsTable.Select("Section=0");
						            if (rows != null && rows.Length > 0)
						            {
						              rows[0]["Description"] = reader["Description"];
						            }
						            //Save the Section Table, back to FormattingService
						            fs.SaveSections(sectionsTable);
					          }
				        }
			      }
		    }

		    private void InitializeIndustryCustomDescriptions()
		    {
			      // The industry descriptions are applied after the task descriptions, using the
			      // same filters and the same write path.
			      ApplyCustomDescriptions(_config.Industry.IndustryConfigNode.SelectNodes("//CustomDescriptions/CustomDescription"));
		    }

		    #region Local Helper Functions

		    /// <summary>
		    /// A missing or empty Culture attribute applies everywhere. Otherwise the attribute
		    /// must equal the thread culture name exactly, so an attribute of "en" does not match
		    /// "en-US".
		    /// </summary>
		    private static bool CustomDescriptionAppliesForCurrentCulture(XmlNodeReader customDescriptionReader)
		    {
			      bool result = true;
			      if (customDescriptionReader["Culture"] != null && customDescriptionReader["Culture"] != String.Empty)
			      {
				        result = (Thread.CurrentThread.CurrentCulture.Name == customDescriptionReader["Culture"]);
			      }
			      return result;
		    }

		    /// <summary>
		    /// A missing or empty Application attribute passes; otherwise the cached installed
		    /// check decides.
		    /// </summary>
		    private static bool RequiredApplicationIsInstalled(XmlNodeReader customDescriptionReader)
		    {
			      bool result = true;
			      if (customDescriptionReader["Application"] != null && customDescriptionReader["Application"] != String.Empty)
			      {
				        result = ConfigurationCheckUtilities.AppIsInstalled(customDescriptionReader["Application"]);
			      }
			      return result;
		    }

		    #endregion

		    #endregion
	  }
}
