/*
 * Checks DbqCrystalData as a holder of settings. Values set are read back unchanged, and
 * record-security entries are numbered from 0 in the order added and read by that index. A
 * 300-character folder is cut to 259 characters without altering DescriptionMode, and a second
 * Dispose does not throw.
 */
using NUnit.Framework;
using Sage.Data;

namespace Tests
{
    [TestFixture]
    public class DataBlockTests
    {
        [Test]
        public void ValuesSetReadBack()
        {
            using (DbqCrystalData data = new DbqCrystalData())
            {
                data.DataFolder = @"C:\Company\Sample";
                data.DescriptionMode = (DescriptionModeEnum)2;
                // The return value is the entry's index, which the indexer later uses to read it
                // back.
                Assert.AreEqual(0, data.AddRecordSecurityDisable("Payroll"));
                Assert.AreEqual(1, data.AddRecordSecurityDisable("Job Cost"));
                data.KeepFilesOpen = true;

                Assert.AreEqual(@"C:\Company\Sample", data.DataFolder);
                Assert.AreEqual((DescriptionModeEnum)2, data.DescriptionMode);
                Assert.AreEqual(2, data.NumRecordSecurityDisables);
                Assert.AreEqual("Payroll", data[0]);
                Assert.AreEqual("Job Cost", data[1]);
                Assert.IsTrue(data.KeepFilesOpen);
            }
        }

        [Test]
        public void LongFolderIsCutNotSpilledIntoMode()
        {
            using (DbqCrystalData data = new DbqCrystalData())
            {
                // The mode is set before the long folder, so any overrun of the folder into it
                // would show as a changed mode.
                data.DescriptionMode = (DescriptionModeEnum)0x01010101;
                data.DataFolder = new string('x', 300);

                Assert.AreEqual(new string('x', 259), data.DataFolder);
                Assert.AreEqual((DescriptionModeEnum)0x01010101, data.DescriptionMode);
            }
        }

        [Test]
        public void DisposeTwiceIsHarmless()
        {
            DbqCrystalData data = new DbqCrystalData();
            data.Dispose();
            Assert.DoesNotThrow(data.Dispose);
        }
    }
}
