// Stand-in for the framework's path service (Sage.Configuration.Paths), help part: help files live in the
// Help folder of the program's shared configuration (LibraryManager.SharedConfigLocation).
using System;
using System.IO;

namespace Sage.Configuration {

    public static partial class Paths {
        /// <summary>
        /// Full path of a help file given by its short name; a rooted path or a URL is returned as it is.
        /// </summary>
        public static string ResolveUrl(string helpFile) {
            if (Path.IsPathRooted(helpFile) || helpFile.Contains("://")) {
                return helpFile;
            }
            return Combine(Path.Combine(LibraryManager.SharedConfigLocation, "Help"), helpFile);
        }
    }
}
