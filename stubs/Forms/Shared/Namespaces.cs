// Stand-in for libraries of the maker that 005 names in using directives but takes nothing from
// (user objects, printing, general-ledger language constants): their namespaces only.
namespace Sage.UO.Account
{
	internal static class NamespaceMarker
	{
	}
}

namespace Sage.Windows.Forms.CRE.Printing
{
	internal static class NamespaceMarker
	{
	}
}

namespace Sage.CRE.GeneralLedger.Public.LanguageConstants
{
	internal static class NamespaceMarker
	{
	}
}
