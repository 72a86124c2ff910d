// Stand-in for the framework's path service (Sage.Configuration.Paths): the installed accounting
// folders are taken from the SAGE_ACCOUNTING_FOLDER environment variable, which points at a copy
// of them (the checkout ships one under stubs/Verification/AccountingFolder).
using System;
using System.IO;

namespace Sage.Configuration {

    /// <summary>
    /// Resolves items of the installed accounting folders.
    /// </summary>
    public static partial class Paths {
        public const string AccountingFolderVariable = "SAGE_ACCOUNTING_FOLDER";

        public static AccountingFolders AccountingPaths {
            get { return new AccountingFolders(Root); }
        }

        /// <summary>
        /// Absolute path of an item of the shared folder.
        /// </summary>
        public static string SharedFolderItem(string item) {
            return Combine(Root, item);
        }

        static string Root {
            get {
                var root = System.Environment.GetEnvironmentVariable(AccountingFolderVariable);
                if (String.IsNullOrEmpty(root)) {
                    throw new InvalidOperationException(AccountingFolderVariable + " is not set.");
                }
                return Path.GetFullPath(root);
            }
        }

        internal static string Combine(string root, string item) {
            return Path.Combine(root, item.Replace('\\', Path.DirectorySeparatorChar));
        }
    }

    /// <summary>
    /// The accounting program's own folders.
    /// </summary>
    public sealed class AccountingFolders {
        readonly string _root;

        internal AccountingFolders(string root) {
            _root = root;
        }

        /// <summary>
        /// Absolute path of an item of the accounting application-data folder.
        /// </summary>
        public string ApplicationDataFolderItem(string relativeItem) {
            return Paths.Combine(_root, relativeItem);
        }
    }
}
