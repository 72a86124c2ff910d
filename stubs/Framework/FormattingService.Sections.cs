// Stand-in for the maker's formatting service: custom field format sections (placeholder, to be written).
using System;
using System.Data;

namespace Sage.Business.CRE
{
	public partial class FormattingService
	{
		public DataTable GetSectionsForFieldCode(int fieldCode) { throw new NotImplementedException(); }

		public void SaveSections(DataTable sections) { throw new NotImplementedException(); }

		public string GetSection(string table, string column, int sectionCode, string value) { throw new NotImplementedException(); }
	}

	public static partial class GlobalUtilities
	{
		public static string ReplaceCustomTokens(string text) { throw new NotImplementedException(); }
	}
}
