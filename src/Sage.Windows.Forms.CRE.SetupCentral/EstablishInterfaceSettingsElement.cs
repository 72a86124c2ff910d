/*
 * Aligns application interfaces with the installed applications. On activation, under a wait
 * cursor, it first deactivates each stored interface whose source application, or non-empty
 * destination application, is not installed. It then activates the interfaces listed under
 * InterfaceSettings/Initial in each setup task's configuration, provided their applications are
 * present. Both passes use the cached AppIsInstalled check. Because the deactivation pass runs
 * first, it cannot undo an activation made from the configuration.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Resources;

using Sage.Data;
using Sage.Data.CRE;
using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral 
{
	  /// <summary>
	  /// Establish Interface Settings
	  /// </summary>
	  public class EstablishInterfaceSettingsElement : NonUIElementsBase 
	  {
        /// <summary>
        /// Column names of the interface-settings table, and the key under which the service
        /// returns that table.
        /// </summary>
        private const string SrcAppl = "SRCAPPL";
        private const string DstAppl = "DSTAPPL";
        private const string InterfaceSettings = "InterfaceSettings";

		#region Public/Protected Methods

		    public EstablishInterfaceSettingsElement(object oWorkingSet) : base (oWorkingSet)
		    {
		    }

		    /// <summary>
		    /// Applies the interface settings when the element becomes active.
		    /// </summary>
		    public override bool OnElementActivate()
		    {
			      Cursor cursor = Cursor.Current;
			      Cursor.Current = Cursors.WaitCursor;
			      InitializeInterfaceSettings(null,null);
			      Cursor.Current = cursor;
			      return base.OnElementActivate();
		    }

		    #endregion

		    #region Private Methods

		    /// <summary>
		    /// Setup interface settings
		    /// </summary>
		    private void InitializeInterfaceSettings(Object sender, Sage.Business.Shared.WorkerEventArgs args)
		    {
			      //
			      // Deactivate any interfaces whose source or destination application is not installed
			      //
			      DeactivateInvalidInterfaceSettings();

			      //
			      // Process configuration files
			      //
			      EstablishSetupCentralInterfaces();
		    }

		    private void EstablishSetupCentralInterfaces()
		    {
			      // One interface service handles every activation in the loop.
			      AppInterfaceServices appInterfaceServices = new AppInterfaceServices(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
			      ConfigurationService config = new ConfigurationService();
			      // Iterate through setup task configurations
			      foreach (string taskID in config.SetupTasks)
			      {
				        XmlNode taskNode = config.GetTaskConfiguration(taskID);
				        if (taskNode != null)
				        {
					          // Find activate interface nodes for this setup task
					          XmlNodeList activateInterfaceNodeList = taskNode.SelectNodes("//InterfaceSettings/Initial/ActivateInterface");
					          if (activateInterfaceNodeList != null)
					          {
						            foreach (XmlNode activateInterfaceNode in activateInterfaceNodeList)
						            {
							              XmlNodeReader reader = new XmlNodeReader(activateInterfaceNode);
							              reader.MoveToContent();
							              try
							              {
								                // A missing or empty source skips the node. An empty
								                // destination needs no installed check.
								                string sourceCode = reader["Source"];
								                string destCode = reader["Dest"];
								                // Validate source product is installed
								                if (sourceCode != null && sourceCode != String.Empty && ConfigurationCheckUtilities.AppIsInstalled(sourceCode))
								                {
									                  // Validate destination product is installed, or is blank if it is system
									                  if (destCode == null || destCode == String.Empty || ConfigurationCheckUtilities.AppIsInstalled(destCode))
									                  {
										                    // Process interface settings
										                    bool createEntries = XmlConvert.ToBoolean(reader["CreateEntries"]);
										                    // PostingSetting must name a PostingSettingEnum
										                    // member, and CreateEntries must be a valid XML
										                    // boolean. A parse failure or activation error is
										                    // caught by the empty catch, and the next node is
										                    // processed.
										                    PostingSettingEnum postingSetting = (PostingSettingEnum)Enum.Parse(typeof(PostingSettingEnum), reader["PostingSetting"]);
										                    appInterfaceServices.ActivateInterface(sourceCode, destCode, createEntries, postingSetting, false);
									                  }
								                }
							              }
							              catch
							              {
							              }
						            }
					          }
				        }
			      }
		    }

		    private void DeactivateInvalidInterfaceSettings()
		    {
			      AppInterfaceServices appInterfaceServices = new AppInterfaceServices(SharedStaticHelpers.GetAccountingConnection(this.WorkingSetReference()));
			      ServiceProxy proxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo(), "Setup Central");
			      // Requests all stored interface settings, which come back as a DataTable under
			      // the InterfaceSettings key.
			      Hashtable acctRtn = proxy.ExecuteAndReturn("DataFolderConfigurationService:GetAllInterfaceSettings", InterfaceSettings);

			      if (acctRtn.Contains(InterfaceSettings))
			      {
				        DataTable settings = acctRtn[InterfaceSettings] as DataTable;
				        if (settings != null)
				        {
					          foreach (DataRow row in settings.Rows)
					          {
						            // Rows with a null or empty source application are skipped.
						            if (row[SrcAppl] != System.DBNull.Value && row[SrcAppl].ToString().Length > 0)
						            {
							              // Example: SRCAPPL "PR" with an empty DSTAPPL and PR
							              // installed keeps the row. A DSTAPPL of "XX" with XX not
							              // installed deactivates it, and an empty destination is
							              // never checked.
							              if (!ConfigurationCheckUtilities.AppIsInstalled(row[SrcAppl].ToString()) || (row[DstAppl].ToString().Length > 0 && !ConfigurationCheckUtilities.AppIsInstalled(row[DstAppl].ToString())))
							              {
								                appInterfaceServices.DeactivateInterface(row[SrcAppl].ToString(), row[DstAppl].ToString());
							              }
						            }
					          }
				        }
			      }
		    }
		    #endregion
	  }
}
