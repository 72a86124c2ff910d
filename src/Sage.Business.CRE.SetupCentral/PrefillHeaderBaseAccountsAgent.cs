using System;
using System.Collections;
using System.Data;
using Sage.AOF;
using Sage.Data.CRE;
using Sage.CRE.GeneralLedger.Public;
using Sage.Business.AOF;

namespace Sage.Business.CRE.SetupCentral
{
	/// <summary>
	/// This agent is used to auto-fill tab fields of the GL Inputs 
	///  form with the default accounts from the GL format
	/// </summary>
	public class PrefillHeaderBaseAccountsAgent : Agent
	{
		#region Constructors

		/// <summary>
		/// Constructs the Agent object
		/// </summary>
		public PrefillHeaderBaseAccountsAgent()
		{
		}
		
		#endregion Constructors
		
		#region Activate

		/// <summary>
		/// This method is called whenever the AOF Framework activates an Agent
		/// </summary>
		protected override void OnActivate()
		{
			DataTable dtHeader = GetHeader();
			// Does nothing unless the mapper, the header table and the dataview name are all
			// present.
			if ((DataMapper != null) && (dtHeader != null) && (DataViewName != null) && (DataViewName.Length > 0))
			{
				DataView dataview = (DataView)workingSet.GetValue(DataViewName);
				DataTable dtFullAccounts = GetFullAccounts();
				DataTable dtBaseAccounts = GetBaseAccounts();
				// Built once before the loop and used for every account section lookup.
				FormattingService formatService = new FormattingService((AccountingConnectionInfo)EntityService.GetDefaultConnection(workingSet));
				
				for (int i = 0; (dataview != null) && (i < dataview.Count); i++)
				{
					string strFieldEnum = dataview[i]["FieldEnum"].ToString();
					// Only header fields that are mapped, present and still empty get filled, so
					// values the user has already entered are kept. The header must have at least
					// one row.
					if (DataMapper.Contains(strFieldEnum) && dtHeader.Columns.Contains(DataMapper[strFieldEnum].ToString()) && dtHeader.Rows[0][DataMapper[strFieldEnum].ToString()].ToString().Length == 0)
					{
						string strProposedBaseAccount = dataview[i]["Account"].ToString();
						// Writes an empty string when no matching account is found, which leaves
						// the field looking unfilled.
						dtHeader.Rows[0][DataMapper[strFieldEnum].ToString()] = AccountValue(formatService, dtFullAccounts, dtBaseAccounts, strProposedBaseAccount);
					}
				}
			}
		}

		#endregion Activate

		#region Public Properties
		
		/// <summary>
		/// Field mapper indicates mapping between dataview columns and header columns
		/// </summary>
		public Hashtable DataMapper
		{
			get { return _htDataMapper; }
			set { _htDataMapper = value; }
		}

		/// <summary>
		/// Dataview name is used to get default account information dataview
		/// </summary>
		public string DataViewName
		{
			get { return _sDataViewName; }
			set { _sDataViewName = value; }
		}
		
		/// <summary>
		/// Data set name is used to get glInputs dataset (some scenarios this dataset is wizard internal)
		/// </summary>
		public string DataSetName
		{
			get { return _sDataSetName; }
			set { _sDataSetName = value; }
		}

		/// <summary>
		/// Data set name is used to get glInput's dataset table (Header table)
		/// </summary>
		public string DataTableName
		{
			get { return _sDataTableName; }
			set { _sDataTableName = value; }
		}

		/// <summary>
		/// Data set name is used to get all accounts dataset
		/// </summary>
		public string GLDataSetName
		{
			get { return _sGLDataSetName; }
			set { _sGLDataSetName = value; }
		}

		/// <summary>
		/// Data table name used to get full account string values to check against account format
		/// </summary>
		public string GLFullAccountsDataTableName
		{
			get { return _sGLFullAccountsDataTableName; }
			set { _sGLFullAccountsDataTableName = value; }
		}

		/// <summary>
		/// Data table name used to get base account string values to check against account format
		/// </summary>
		public string GLBaseAccountsDataTableName
		{
			get { return _sGLBaseAccountsDataTableName; }
			set { _sGLBaseAccountsDataTableName = value; }
		}

		#endregion Public Properties

		#region Private Helper Methods
		
		/// <summary>
		/// Get Header dat
		/// </summary>
		/// <returns></returns>
		private DataTable GetHeader()
		{
			return GetTable(DataSetName, DataTableName);
		}

		/// <summary>
		/// Get full account
		/// </summary>
		/// <returns></returns>
		private DataTable GetFullAccounts()
		{
			return GetTable(GLDataSetName, GLFullAccountsDataTableName);
		}

		/// <summary>
		/// Get base account
		/// </summary>
		/// <returns></returns>
		private DataTable GetBaseAccounts()
		{
			return GetTable(GLDataSetName, GLBaseAccountsDataTableName);
		}

		/// <summary>
		/// get table 
		/// </summary>
		/// <param name="sDataSetName"></param>
		/// <param name="sDataTableName"></param>
		/// <returns></returns>
		private DataTable GetTable(string sDataSetName, string sDataTableName)
		{
			DataTable dt = null;

			if ((sDataTableName == null) || (sDataTableName.Length == 0))
				return dt;

			DataSet ds = null;
			// The table is looked up first in the named DataSet and then directly in the working
			// set by table name; the second lookup only happens when the first finds nothing.
			if ((sDataSetName != null) && (sDataSetName.Length > 0) && (workingSet.Contains(sDataSetName)))
				ds = (DataSet)workingSet.GetValue(sDataSetName);

			if ((ds != null) && ds.Tables.Contains(sDataTableName))
				dt = ds.Tables[sDataTableName];

			if ((dt == null) && workingSet.Contains(sDataTableName))
				dt = (DataTable)workingSet.GetValue(sDataTableName);
			
			return dt;
		}

		/// <summary>
		/// Check to see if account value is an an account in account catalog
		/// </summary>
		/// <param name="fs"></param>
		/// <param name="dtFullAccounts"></param>
		/// <param name="dtBaseAccounts"></param>
		/// <param name="sProposedBaseAccount"></param>
		/// <returns></returns>
		private static string AccountValue(FormattingService fs, DataTable dtFullAccounts, DataTable dtBaseAccounts, string sProposedBaseAccount)
		{
			// When full accounts are present, base accounts are never consulted, even if no full
			// account matches.
			if (dtFullAccounts != null)
			{
				foreach (DataRow dr in dtFullAccounts.Rows)
				{
					string sAccount = dr["AACCT"].ToString();
					// Compares the proposed base account with the base section pulled out of each
					// full account, and returns the first full account whose section matches.
					if (sProposedBaseAccount.Equals(fs.GetSection("GLM_MASTER_ACCOUNT", "AACCT", GLServiceConstants.AccountBaseCustomSectionCode, sAccount)))
					{
						return sAccount;
					}
				}
			}
			else if (dtBaseAccounts != null)
			{
				// Quotes are doubled so that apostrophes in account numbers do not break the
				// filter.
				DataRow[] drFormattedAccounts = dtBaseAccounts.Select("BSBASE='" + sProposedBaseAccount.Replace("'", "''") + "'");
				if (drFormattedAccounts.Length > 0)
				{
					// The base account is returned only when it exists in the base account table.
					return sProposedBaseAccount;
				}
			}
			return "";
		}
		#endregion Private Helper Methods

		#region Fields

		private Hashtable _htDataMapper;
		private string _sDataViewName = "";
		private string _sDataSetName = "";
		private string _sDataTableName = "";
		private string _sGLDataSetName = "";
		private string _sGLFullAccountsDataTableName = "";
		private string _sGLBaseAccountsDataTableName = "";

		#endregion Fields
	}
}
