// Stand-in for the maker's data connection classes (Sage.Data.AOF, Sage.Data.CRE): a connection here is
// a company data folder on disk, served by the DataFolder stand-in.
namespace Sage.Data.AOF
{
	/// <summary>Identifies the data a service works on.</summary>
	public interface IConnectionInfo
	{
		string DataFolder { get; }
	}
}

namespace Sage.Data.CRE
{
	using Sage.Data.AOF;

	/// <summary>A connection to a company data folder.</summary>
	public partial class AccountingConnectionInfo : IConnectionInfo
	{
		public AccountingConnectionInfo(string dataFolder)
		{
			DataFolder = dataFolder;
		}

		public string DataFolder { get; private set; }
	}

	/// <summary>The company data folder the program works on.</summary>
	public static class CurrentConnectionInfo
	{
		private static AccountingConnectionInfo _accounting;

		public static void SetAccountingInfo(AccountingConnectionInfo info) { _accounting = info; }

		public static AccountingConnectionInfo GetAccountingInfo() { return _accounting; }
	}
}
