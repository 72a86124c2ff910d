// Stand-in for the maker's global utilities, continued: where the program's text files are.
using System.IO;
using Sage.Configuration;

namespace Sage.Business.CRE
{
	public static partial class GlobalUtilities
	{
		/// <summary>The text folder of the shared configuration (config/CRE/Text/), ending with a separator.</summary>
		public static string TextServicesPath
		{
			get { return Path.Combine(LibraryManager.SharedConfigLocation, "CRE", "Text") + Path.DirectorySeparatorChar; }
		}
	}
}
