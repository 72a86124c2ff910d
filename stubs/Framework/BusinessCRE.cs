// Stand-in for the maker's construction business library (Sage.Business.CRE) and general-ledger constants.
using System;
using System.Data;
using Sage.Data.CRE;

namespace Sage.Business.CRE
{
	/// <summary>Where a data folder stands in its set-up.</summary>
	public enum SetupState
	{
		FirstRun,
		NotFirstRun,
		PostSetup,
		/// <summary>Go-live sets PostSetup and the hub reads Complete: one state under two names.</summary>
		Complete = PostSetup
	}

	/// <summary>Custom field formats, descriptions and lists of the current data folder.</summary>
	public partial class FormattingService
	{
		private readonly AccountingConnectionInfo _connection;

		public FormattingService() : this(CurrentConnectionInfo.GetAccountingInfo())
		{
		}

		public FormattingService(AccountingConnectionInfo connection)
		{
			_connection = connection;
		}
	}

	public static partial class GlobalUtilities
	{
	}
}

namespace Sage.CRE.GeneralLedger.Public
{
	public static class GLServiceConstants
	{
		public const int AccountCustomFieldCode = 1;
		public const int AccountBaseCustomSectionCode = 1;
	}
}
