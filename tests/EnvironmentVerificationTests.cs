/*
 * Runs the single system check from SystemCheckFactory against a scratch accounting folder. That
 * folder holds two dictionary files in Wininst, plus two .clx lexicons and a text file in Lex. The
 * tests expect four things: the first run copies the dictionaries into application data and writes
 * settings under the SSCE registry key, and later runs keep user changes. They also expect an
 * emptied value to be repaired, and a missing source to fail the check without writing settings.
 * SetUp records whether the vendor key existed and saves the SSCE values, and TearDown removes
 * what the check made and writes those values back.
 */
using Microsoft.Win32;
using NUnit.Framework;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tests {
    /// <summary>
    /// Runs the spell-checker set-up check the way the verification host does. Under Mono the
    /// application-data folder follows XDG_CONFIG_HOME, which is pointed at a scratch folder; the
    /// registry key the check writes is saved before each test and put back after it.
    /// </summary>
    [TestFixture]
    public class EnvironmentVerificationTests {
        /// <summary>
        /// SsceKey sits under VendorKey; TearDown removes the whole vendor key only when SetUp did
        /// not find it.
        /// </summary>
        const string VendorKey = @"Software\Wintertree", SsceKey = VendorKey + @"\SSCE";
        bool _vendorKeyExisted;
        string _scratch, _appData, _lex, _oldConfigHome, _oldAccounting;
        /// <summary>
        /// Name, unexpanded value and kind of each value under SsceKey at SetUp; null when the key
        /// was absent, so TearDown then recreates nothing.
        /// </summary>
        List<Tuple<string, object, RegistryValueKind>> _savedValues;

        [SetUp]
        public void SetUp() {
            _scratch = Path.Combine(Path.GetTempPath(), "h002-" + Guid.NewGuid().ToString("N"));
            var accounting = Path.Combine(_scratch, "Accounting");
            Directory.CreateDirectory(Path.Combine(accounting, "Wininst"));
            File.WriteAllText(Path.Combine(accounting, "Wininst", "userdic.tlx"), "ledger\n");
            File.WriteAllText(Path.Combine(accounting, "Wininst", "correct.tlx"), "teh\tthe\n");
            _lex = Path.Combine(accounting, "Lex");
            Directory.CreateDirectory(_lex);
            File.WriteAllText(Path.Combine(_lex, "a.clx"), "a");
            File.WriteAllText(Path.Combine(_lex, "b.clx"), "b");
            // The text file shows that only .clx files end up in MainLexFiles.
            File.WriteAllText(Path.Combine(_lex, "readme.txt"), "not a lexicon");
            _oldConfigHome = System.Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            _oldAccounting = System.Environment.GetEnvironmentVariable("SAGE_ACCOUNTING_FOLDER");
            // The config folder does not exist yet, so the first run must create the
            // application-data directory, as its expected details show.
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_scratch, "config"));
            System.Environment.SetEnvironmentVariable("SAGE_ACCOUNTING_FOLDER", accounting);
            _appData = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Accounting");
            // If ApplicationData does not follow XDG_CONFIG_HOME, the test stops here, before the
            // check can write into the real user folder.
            Assert.IsTrue(_appData.StartsWith(_scratch, StringComparison.Ordinal), "application data is not isolated");

            _savedValues = null;
            using (var key = Registry.CurrentUser.OpenSubKey(VendorKey)) {
                _vendorKeyExisted = key != null;
            }
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey)) {
                if (key != null) {
                    // DoNotExpandEnvironmentNames keeps %NAME% text as stored, so restoring with
                    // the saved kind writes back the original value.
                    _savedValues = key.GetValueNames().Select(n => Tuple.Create(n, key.GetValue(n, null, RegistryValueOptions.DoNotExpandEnvironmentNames), key.GetValueKind(n))).ToList();
                }
            }
            // Every test starts without the SSCE key; the false argument stops an exception when
            // the key is already absent.
            Registry.CurrentUser.DeleteSubKeyTree(SsceKey, false);
        }

        [TearDown]
        public void TearDown() {
            // When the vendor key existed before, only SSCE goes, so other subkeys survive;
            // otherwise the vendor key the check created goes too.
            Registry.CurrentUser.DeleteSubKeyTree(_vendorKeyExisted ? SsceKey : VendorKey, false);
            if (_savedValues != null) {
                using (var key = Registry.CurrentUser.CreateSubKey(SsceKey)) {
                    foreach (var value in _savedValues) {
                        key.SetValue(value.Item1, value.Item2, value.Item3);
                    }
                }
            }
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            System.Environment.SetEnvironmentVariable("SAGE_ACCOUNTING_FOLDER", _oldAccounting);
            Directory.Delete(_scratch, true);
        }

        static ISystemCheckResult Run(ExecutionContext context) {
            // The host makes new checks for every run.
            return new SystemCheckFactory().CreateSystemChecks().Single().Execute(context);
        }

        static object Value(string name) {
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey)) {
                // Used only after a run has created the key, because GetValue on a missing key
                // would throw.
                return key.GetValue(name);
            }
        }

        [Test]
        public void FirstRunCopiesDictionariesAndWritesSettings() {
            var result = Run(ExecutionContext.Setup);

            Assert.IsTrue(result.Passed, result.Message);
            Assert.AreEqual("The spell checker is set up; corrections were applied.", result.Message);
            Assert.AreEqual("ledger\n", File.ReadAllText(Path.Combine(_appData, "userdic.tlx")));
            Assert.AreEqual("teh\tthe\n", File.ReadAllText(Path.Combine(_appData, "correct.tlx")));
            // Compared in order: each dictionary is first not found, then copied, and the
            // directory is created before the first copy.
            CollectionAssert.AreEqual(new[] {
                "Could not find user dictionary file.",
                "'" + _appData + "' directory does not exist.",
                "Created '" + _appData + "' directory.",
                "Copied user dictionary file.",
                "Could not find common corrections user dictionary file.",
                "Copied common corrections user dictionary file.",
                "Applied the default spell check engine settings." }, result.Details);
            Assert.AreEqual("userdic.tlx", Value("LastSelectedLex"));
            // Only the two .clx names, comma-joined in name order.
            Assert.AreEqual("a.clx,b.clx", Value("MainLexFiles"));
            Assert.AreEqual(_lex, Value("MainLexPath"));
            Assert.AreEqual("userdic.tlx,correct.tlx", Value("UserLexFiles"));
            Assert.AreEqual(_appData, Value("UserLexPath"));
            // DWORD values read back as int, so these compare with int literals.
            Assert.AreEqual(50, Value("MinSuggestDepth"));
            Assert.AreEqual(1, Value("TypographicalSuggestions"));
        }

        [Test]
        public void SecondRunKeepsFilesAndSettings() {
            Run(ExecutionContext.Paths);
            File.WriteAllText(Path.Combine(_appData, "userdic.tlx"), "words the user added\n");
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey, true)) {
                // A changed AutoCorrect flag tests that a run which finds all settings present
                // leaves them as they are.
                key.SetValue("AutoCorrect", 0, RegistryValueKind.DWord);
            }

            var result = Run(ExecutionContext.Paths);

            Assert.IsTrue(result.Passed, result.Message);
            Assert.AreEqual("The spell checker is set up.", result.Message);
            CollectionAssert.AreEqual(new[] {
                "Found user dictionary file.",
                "Found common corrections user dictionary file.",
                "Spell check engine settings exist." }, result.Details);
            Assert.AreEqual("words the user added\n", File.ReadAllText(Path.Combine(_appData, "userdic.tlx")));
            Assert.AreEqual(0, Value("AutoCorrect"));
        }

        [Test]
        public void EmptiedValueIsRepairedAndOthersKept() {
            Run(ExecutionContext.Setup);
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey, true)) {
                key.SetValue("MainLexFiles", "");
                key.SetValue("UserLexPath", "/home/user/own");
                key.SetValue("AutoCorrect", 0, RegistryValueKind.DWord);
            }

            var result = Run(ExecutionContext.Setup);

            Assert.AreEqual("The spell checker is set up.", result.Message);
            // A repair run reports no corrections in its message, and its last detail is the
            // settings it applied.
            Assert.AreEqual("Applied the default spell check engine settings.", result.Details.Last());
            Assert.AreEqual("a.clx,b.clx", Value("MainLexFiles"));
            Assert.AreEqual("/home/user/own", Value("UserLexPath"));
            // The engine flags are always written back to their defaults by a repair.
            Assert.AreEqual(1, Value("AutoCorrect"));
        }

        [Test]
        public void FailedCopyFailsTheCheckWithItsDetails() {
            // Removing only the second source lets the first copy succeed and makes the second
            // fail.
            File.Delete(Path.Combine(System.Environment.GetEnvironmentVariable("SAGE_ACCOUNTING_FOLDER"), "Wininst", "correct.tlx"));

            var result = Run(ExecutionContext.Setup);

            Assert.IsFalse(result.Passed);
            // The fourth entry matches the first-run list, which shows that the steps before the
            // failure ran as usual.
            Assert.AreEqual("Copied user dictionary file.", result.Details[3]);
            StringAssert.StartsWith("Failed to copy '", result.Details.Last());
            Assert.IsFalse(File.Exists(Path.Combine(_appData, "correct.tlx")));
            using (var key = Registry.CurrentUser.OpenSubKey(SsceKey)) {
                // SetUp removed the key, so its absence shows that a failed copy stops the check
                // before it writes any setting.
                Assert.IsNull(key);
            }
        }
    }
}
