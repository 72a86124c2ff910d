// Stand-in for the maker's application interface service, continued: the current settings of one
// interface, as the beginning-balance wizard reads them before switching it.
using System.Data;
using Sage.Data.CRE;

namespace Sage.Business.CRE
{
	/// <summary>The settings of the interface from one application to another.</summary>
	public interface IAppInterface
	{
		string SourceApplication { get; }
		string DestinationApplication { get; }
		bool CreateEntries { get; }
		PostingSettingEnum PostingSetting { get; }
	}

	public partial class AppInterfaceServices
	{
		/// <summary>Whether the interface is on; current = its settings (null when it was never set up).</summary>
		public bool GetActiveInterfaceInfo(string sourceAbbr, string destAbbr, out IAppInterface current)
		{
			DataRow row = Find(DataFolder.LoadTable(_connection.DataFolder, InterfaceTable), sourceAbbr, destAbbr);
			current = row == null ? null : new AppInterface(row);
			return row != null && true.Equals(row["ACTIVE"]);
		}

		private class AppInterface : IAppInterface
		{
			public AppInterface(DataRow row)
			{
				SourceApplication = (string)row["SRCAPPL"];
				DestinationApplication = row["DSTAPPL"].ToString();
				CreateEntries = true.Equals(row["CREATE_ENTRIES"]);
				PostingSetting = (PostingSettingEnum)System.Enum.Parse(typeof(PostingSettingEnum), row["POSTING_SETTING"].ToString());
			}

			public string SourceApplication { get; private set; }
			public string DestinationApplication { get; private set; }
			public bool CreateEntries { get; private set; }
			public PostingSettingEnum PostingSetting { get; private set; }
		}
	}
}
