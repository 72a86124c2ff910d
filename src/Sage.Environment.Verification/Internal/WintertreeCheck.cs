/*
 * Prepares per-user spell-check setup. It makes sure the user dictionary and common corrections
 * files exist in a folder under the roaming application data directory, copying any missing one
 * from the accounting application data location. It then makes sure the spell-check engine's
 * current-user registry key holds its lexicon settings. DoExecute runs both copies before touching
 * the registry. A failed copy rethrows, so the registry step is skipped in that case. Only a
 * successful copy sets the flag that selects the pass message, and any run that completes returns
 * a pass result.
 */
using Sage.Configuration;
using Sage.Environment.Verification.ObjectModel;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;

namespace Sage.Environment.Verification.Internal {
    [ExecutionContextCondition(ExecutionContext.Setup | ExecutionContext.Paths)]
    sealed class WintertreeCheck : SystemCheck {
        /// <summary>
        /// Set only by a successful file copy. It is never reset, so once set it stays set for the
        /// life of this instance.
        /// </summary>
        bool _correctionsApplied;

        public WintertreeCheck()
            : base(Strings.WintertreeCheckTitle) {
        }

        /// <summary>
        /// The user lexicon path that FixRegistry may write is the same folder the two dictionary
        /// files are copied into.
        /// </summary>
        protected override ISystemCheckResult DoExecute() {

            // Get path to user dictionary files.
            var timberlineAppDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Constants.TimberlineFolderName);

            // Copy user dictionary file if it doesn't exist.
            this.CopyFileFromWininst(timberlineAppDataPath, Constants.UserDictionaryFileName, "user dictionary");

            // Copy common corrections file if it doesn't exist.
            this.CopyFileFromWininst(timberlineAppDataPath, Constants.CorrectionsDictionaryFileName, "common corrections user dictionary");

            // Set engine configuration parameters if SSCE registry key doesn't exist.

            using (var registryKey = Registry.CurrentUser.OpenSubKey(Constants.SsceRegistryKey, false)) {
                // The key is opened read-only just to inspect it. FixRegistry opens its own
                // writable handle through CreateSubKey, which also creates the key when it is
                // missing.
                if (registryKey != null) {
                    // Each value is read with an empty-string default, so a missing value and an
                    // empty one count the same. If any one of the five is empty, the repair runs.
                    if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.LastSelectedLex, String.Empty)) ||
                        String.IsNullOrEmpty((String)registryKey.GetValue(Constants.MainLexFiles, String.Empty)) ||
                        String.IsNullOrEmpty((String)registryKey.GetValue(Constants.MainLexPath, String.Empty)) ||
                        String.IsNullOrEmpty((String)registryKey.GetValue(Constants.UserLexFiles, String.Empty)) ||
                        String.IsNullOrEmpty((String)registryKey.GetValue(Constants.UserLexPath, String.Empty))
                        ) {
                        this.FixRegistry(timberlineAppDataPath);
                    } else {
                        // When all five lexicon values are present, nothing is written, including
                        // the option values that FixRegistry would otherwise reset.
                        this.AddDetailsItem(Strings.SpellCheckEngineConfigurationSettingsExist);
                    }
                } else {
                    // A missing key is repaired the same way; CreateSubKey in FixRegistry creates
                    // it.
                    this.FixRegistry(timberlineAppDataPath);
                }
            }

            return SystemCheckResult.CreatePassResult(this, _correctionsApplied ? Strings.WintertreeCheckPassedCorrectionsApplied : Strings.WintertreeCheckPassed);
        }

        /// <summary>
        /// Copies fileName into destinationDirectory only when it is not already there, creating
        /// the directory first if needed. An existing file is left untouched and only reported.
        /// </summary>
        private void CopyFileFromWininst(String destinationDirectory, String fileName, String fileDescription) {

            var destinationFileName = Path.Combine(destinationDirectory, fileName);
            if (!File.Exists(destinationFileName)) {

                this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, @"Could not find {0} file.", fileDescription));
                if (!Directory.Exists(destinationDirectory)) {
                    this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, @"'{0}' directory does not exist.", destinationDirectory));
                    Directory.CreateDirectory(destinationDirectory);
                    this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, @"Created '{0}' directory.", destinationDirectory));
                }

                var accountingPaths = Paths.AccountingPaths;
                // The source path is built by formatting the file name into the folder-item format
                // constant. That relative item is then resolved against the accounting application
                // data folder.
                var sourceFile = accountingPaths.ApplicationDataFolderItem(string.Format(CultureInfo.InvariantCulture, Constants.AccountingWininstFolderItemFormat, fileName));

                try {
                    // Overwrite is false, so a file that appears between the existence check and
                    // this call makes Copy throw an IOException. A missing source raises
                    // FileNotFoundException, which is also an IOException, so both cases are
                    // logged.
                    File.Copy(sourceFile, destinationFileName, false);
                    this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, @"Copied {0} file.", fileDescription));
                    _correctionsApplied = true;
                } catch (IOException leafException) {
                    this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, @"Failed to copy '{0}' to '{1}':  {2}.", sourceFile, destinationFileName, leafException.Message));
                    // Rethrowing ends DoExecute before the registry step, and the corrections flag
                    // stays unset for this file.
                    throw;
                }
            } else {
                this.AddDetailsItem(string.Format(CultureInfo.CurrentCulture, Strings.FileExistsFormat, fileDescription));
            }
        }

        /// <summary>
        /// Fills in only the five lexicon values that are empty and keeps any that are already set.
        /// The option values below are written unconditionally.
        /// </summary>
        private void FixRegistry(String timberlineAppDataPath) {
            using (var registryKey = Registry.CurrentUser.CreateSubKey(Constants.SsceRegistryKey)) {

                // The main lexicon folder is resolved as an item of the shared folder. GetLexFiles
                // lists its dictionary files from this same folder.
                var path = Paths.SharedFolderItem(Constants.LexFolderName);

                if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.LastSelectedLex, String.Empty))) {
                    registryKey.SetValue(Constants.LastSelectedLex, Constants.UserDictionaryFileName);
                }

                if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.MainLexFiles, String.Empty))) {
                    registryKey.SetValue(Constants.MainLexFiles, GetLexFiles(path));
                }

                if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.MainLexPath, String.Empty))) {
                    registryKey.SetValue(Constants.MainLexPath, path);
                }

                if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.UserLexFiles, String.Empty))) {
                    // The user lexicon list names both files that CopyFileFromWininst places in
                    // the user folder, joined by the list format constant.
                    registryKey.SetValue(Constants.UserLexFiles, String.Format(CultureInfo.InvariantCulture, Constants.DictionaryFileListFormat, Constants.UserDictionaryFileName, Constants.CorrectionsDictionaryFileName));
                }

                if (String.IsNullOrEmpty((String)registryKey.GetValue(Constants.UserLexPath, String.Empty))) {
                    registryKey.SetValue(Constants.UserLexPath, timberlineAppDataPath);
                }

                // These DWORD options are overwritten with fixed defaults on every repair, even
                // when only one lexicon value was missing. Each is a 0/1 switch except
                // MinSuggestDepth, which is set to 50.
                registryKey.SetValue(Constants.AllowAccentedCaps, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.AutoCorrect, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.CaseSensitive, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreAllCapsWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreCappedWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreDomainNames, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreHTMLMarkups, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreMixedDigits, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreMixedCase, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.IgnoreNonAlphaWords, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.MinSuggestDepth, 50, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.PhoneticSuggestions, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.ReportDoubledWords, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.ReportMixedCaseWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.ReportUncappedWords, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.ReportWordsWithDigits, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.SetDialogOrigin, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.SplitContractedWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.SplitHyphenatedWords, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.SplitWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.StripPossessives, 1, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.SuggestSplitWords, 0, RegistryValueKind.DWord);
                registryKey.SetValue(Constants.TypographicalSuggestions, 1, RegistryValueKind.DWord);
                this.AddDetailsItem(Strings.AppliedDefaultSpellCheckEngineConfigurationSettings);
            }
        }

        /// <summary>
        /// Returns the top-level file names in lexPath that match the file spec. The first name is
        /// appended bare and each later one through the comma format, so with files a and b the
        /// result is "a" followed by b formatted. A missing folder or no matches gives an empty
        /// string.
        /// </summary>
        private static string GetLexFiles(string lexPath) {
            var dictionaries = new System.Text.StringBuilder();
            if (Directory.Exists(lexPath)) {
                var ssceFiles = Directory.GetFiles(lexPath, Constants.SsceFileSpec, SearchOption.TopDirectoryOnly);
                // GetLength(0) is the element count of this one-dimensional array. The loop starts
                // at 1 because the first name was already appended without the separator.
                if (ssceFiles.GetLength(0) > 0) {
                    dictionaries.Append(Path.GetFileName(ssceFiles[0]));
                    for (var i = 1; i < ssceFiles.GetLength(0); i++) {
                        dictionaries.AppendFormat(CultureInfo.InvariantCulture, Constants.CommaFileNameFormat, Path.GetFileName(ssceFiles[i]));
                    }
                }
            }
            return dictionaries.ToString();
        }
    }
}
