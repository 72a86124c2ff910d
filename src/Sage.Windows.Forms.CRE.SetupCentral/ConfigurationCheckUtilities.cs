using System;
using System.Collections;

using Sage.Business.CRE.SetupCentral;
using Sage.Data;
using Sage.Data.AOF;
using Sage.Data.CRE;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
	  /// <summary>
	  /// Support methods used by ConfigurationElements and UIElements
	  /// </summary>
	  internal class ConfigurationCheckUtilities
	  {
		    /// <summary>
		    /// Private constructor, since only the static helpers are meant to be used.
		    /// </summary>
		    private ConfigurationCheckUtilities()
		    {
		    }

		    /// <summary>
		    /// Determine whether a file exists at the specified location
		    /// </summary>
		    /// <param name="fileName">Name of the file</param>
		    /// <param name="extension">Extension of the file</param>
		    /// <example><code>
		    /// if (FileExists("\\ACCNTS\\ACCFILES\\CLIENT1", "PRS"))
		    /// {
		    ///       // do something significant
		    /// }
		    /// </code></example>
		    /// <returns>Returns true if the file exists, false if it doesn't exist</returns>
		    internal static bool FileExists(string fileName, string extension)
		    {
			      bool exists = false;

			      Hashtable paramPasses = new Hashtable();
			      paramPasses.Add("@filename", fileName);
			      paramPasses.Add("@extension", extension);

			      // Each call builds a new proxy on the current accounting connection, and nothing
			      // is cached here.
			      ServiceProxy serviceProxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo(), "Setup Central");
			      Hashtable acctRtn = serviceProxy.ExecuteAndReturn("DataFolderConfigurationService:FileExists", paramPasses, "FileExists");

			      if (acctRtn != null && acctRtn.Contains("FileExists"))
			      {
				        // Only a boxed boolean true counts; a value of 1 or the string "true"
				        // would give false.
				        exists = acctRtn["FileExists"].Equals(true);
			      }
			      return exists;
		    }

		    /// <summary>
		    /// Cache shared by the whole process and never cleared, so an application installed
		    /// after the first lookup still reads as not installed until restart.
		    /// </summary>
		    private static Hashtable installedApps = new Hashtable();

		    /// <summary>
		    /// Determine whether the specified application is installed
		    /// </summary>
		    /// <param name="abbr">Abbreviation of the application</param>
		    /// <returns>True if the app is installed</returns>
		    internal static bool AppIsInstalled(string abbr)
		    {
			      //first check if we have this data cached
			      if (!installedApps.Contains(abbr))
			      {
				        // A missing or null reply is cached as not installed as well, so it is not
				        // asked again.
				        bool exists = false;

				        Hashtable paramPasses = new Hashtable();
				        paramPasses.Add("@abbr", abbr);

				        ServiceProxy serviceProxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo(), "Setup Central");
				        Hashtable serviceRtn = serviceProxy.ExecuteAndReturn("DataFolderConfigurationService:ApplicationInstalled", paramPasses, "ApplicationInstalled");

				        if (serviceRtn != null && serviceRtn.Contains("ApplicationInstalled"))
				        {
					          // Any positive count counts as installed; zero or a negative value
					          // does not.
					          exists = (Convert.ToInt32(serviceRtn["ApplicationInstalled"]) > 0);
				        }
				        //cache the return value so we don't have to make a server call next time
				        installedApps.Add(abbr, exists);
			      }
			      //return the value from the local cache
			      return (bool)installedApps[abbr];
		    }

		    /// <summary>
		    /// Determine whether the specified file is named (a name exists in the file header)
		    /// </summary>
		    /// <param name="fileExtension">Abbreviation of the file</param>
		    /// <returns>True if the file is named</returns>
		    internal static bool FileIsNamed(string fileExtension)
		    {
			      bool isNamed = false;

			      Hashtable paramPasses = new Hashtable();
			      paramPasses.Add("@fileAbbreviation", fileExtension);

			      ServiceProxy serviceProxy = new ServiceProxy(CurrentConnectionInfo.GetAccountingInfo(), "Setup Central");
			      Hashtable serviceRtn = serviceProxy.ExecuteAndReturn("DataFolderConfigurationService:FileIsNamed", paramPasses, "FileIsNamed");

			      if (serviceRtn != null && serviceRtn.Contains("FileIsNamed"))
			      {
				        // Any nonzero value counts as named, unlike AppIsInstalled, which needs a
				        // value above zero.
				        isNamed = (Convert.ToInt32(serviceRtn["FileIsNamed"]) != 0);
			      }
			      return isNamed;
		    }

		    /// <summary>
		    /// Enable/disable a named file from use in Sage 50 Accounting.
		    /// </summary>
		    /// <param name="connection">Connection Information</param>
		    /// <param name="fileExtension">Abbreviation of the file</param>
		    /// <param name="enable">True to enable the file, false to disable the file</param>
		    internal static void EnableNamedFile(IConnectionInfo connection, string fileExtension, bool enable)
		    {
			      Hashtable paramPasses = new Hashtable();
			      paramPasses.Add("@fileAbbreviation", fileExtension);
			      paramPasses.Add("@enable", enable);

			      // Uses the connection passed in, not the current accounting connection used by
			      // the other helpers.
			      ServiceProxy serviceProxy = new ServiceProxy(connection, "Setup Central");
			      serviceProxy.Execute("DataFolderConfigurationService:EnableNamedFile", paramPasses);
		    }
	  }
}
