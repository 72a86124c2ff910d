/*
 * Checks the spreadsheet XML the exporter writes. Each test builds styles, sheets, columns, rows
 * and cells in memory, calls Close, and reads the written file back with XPath under the ss and x
 * prefixes. Every test runs in its own temporary working folder: SetUp creates it and makes it
 * current, and TearDown restores the old folder and deletes it. The cases cover style numbering,
 * the sheet that opens past the row limit, the fallback sheet when none was added, style lookup by
 * attribute values, and the error states of Create, AddColumn and ConvertToXLS.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using NUnit.Framework;
using Sage.ExcelIntegrator;

namespace Tests
{
    /// <summary>
    /// Excel cannot be created here, so Create always fails; the later calls do not depend on it
    /// and are driven on an exporter whose Create was not called. Such an exporter writes ".xml"
    /// in the current folder, which each test sets to a scratch folder.
    /// </summary>
    [TestFixture]
    public class ExcelIntegratorTests
    {
        /// <summary>
        /// Working folder before the test, put back in TearDown.
        /// </summary>
        private string mOldDir;
        private string mDir;

        [SetUp]
        public void SetUp()
        {
            mOldDir = Environment.CurrentDirectory;
            // A GUID in "N" format (32 hex digits, no hyphens) gives each test a folder of its
            // own, so no test reads a file left by another.
            mDir = Path.Combine(Path.GetTempPath(), "h003-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mDir);
            Environment.CurrentDirectory = mDir;
        }

        [TearDown]
        public void TearDown()
        {
            // The old folder is restored first, so the scratch folder is no longer the process's
            // current directory when it is deleted with all its contents.
            Environment.CurrentDirectory = mOldDir;
            Directory.Delete(mDir, true);
        }

        /// <summary>
        /// XPath 1.0 cannot match elements in a namespace without a prefix, so every query in these
        /// tests goes through this manager.
        /// </summary>
        private static XmlNamespaceManager Ns(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            ns.AddNamespace("x", "urn:schemas-microsoft-com:office:excel");
            return ns;
        }

        /// <summary>
        /// Close has to come first, since the file is read only after it has been written.
        /// </summary>
        private XmlDocument CloseAndLoad(ExcelExporter exporter)
        {
            exporter.Close();
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(mDir, ".xml"));
            return doc;
        }

        /// <summary>
        /// Returns the Value of the first match (for an attribute, its text) or null when nothing
        /// matches, so Assert.IsNull can check that an attribute is absent.
        /// </summary>
        private static string At(XmlDocument doc, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath, Ns(doc));
            return node == null ? null : node.Value;
        }

        [Test]
        public void Close_WritesStylesColumnsAndCells()
        {
            ExcelExporter exporter = new ExcelExporter();
            ExcelStyle money = new ExcelStyle();
            money.Bold = true;
            money.FontColor = Color.Red;
            money.InteriorColor = Color.Yellow;
            money.SetNumberFormat(2, true, NumberProperty.Dollar);
            ExcelStyle percent = new ExcelStyle();
            percent.SetNumberFormat(1, true, NumberProperty.Percent);
            // AddStyle numbers styles from 1 in the order they are added, and style n is written
            // with ID "sn", as the s1 and s2 lookups below show.
            Assert.AreEqual(1, exporter.AddStyle(money));
            Assert.AreEqual(2, exporter.AddStyle(percent));
            exporter.AddWorksheet("Totals");
            // The four arguments come out as AutoFitWidth 0, Width 90, Index 3 and Hidden 1
            // (checked below).
            exporter.AddColumn(new ExcelColumn(false, 90, 3, true));
            exporter.AddRow();
            ExcelCell cell = new ExcelCell();
            cell.StyleIndex = 1;
            cell.DataType = CellDataType.Number;
            cell.CellValue = "1234.5";
            exporter.AddCell(cell);
            // The same cell object is changed after the first AddCell, yet the first written cell
            // keeps StyleID s1 and has no Formula, so AddCell keeps the values as they were at the
            // call.
            cell.StyleIndex = 2;
            cell.Formula = "=RC[-1]/10";
            exporter.AddCell(cell);

            XmlDocument doc = CloseAndLoad(exporter);
            string s1 = "/ss:Workbook/ss:Styles/ss:Style[@ss:ID='s1']/";
            // Dollar with 2 decimals gives "$#,##0.00"; Percent with 1 decimal gives "0.0%".
            // Colours are written as #RRGGBB (Red is #FF0000), and the font name is Calibri even
            // though the style never sets one.
            Assert.AreEqual("$#,##0.00", At(doc, s1 + "ss:NumberFormat/@ss:Format"));
            Assert.AreEqual("#FF0000", At(doc, s1 + "ss:Font/@ss:Color"));
            Assert.AreEqual("1", At(doc, s1 + "ss:Font/@ss:Bold"));
            Assert.AreEqual("Calibri", At(doc, s1 + "ss:Font/@ss:FontName"));
            Assert.AreEqual("#FFFF00", At(doc, s1 + "ss:Interior/@ss:Color"));
            Assert.AreEqual("0.0%", At(doc, "//ss:Style[@ss:ID='s2']/ss:NumberFormat/@ss:Format"));
            Assert.IsNull(At(doc, "//ss:Style[@ss:ID='s2']/ss:Interior/@ss:Color"));

            string table = "/ss:Workbook/ss:Worksheet[@ss:Name='Totals']/ss:Table/";
            Assert.AreEqual("0", At(doc, table + "ss:Column/@ss:AutoFitWidth"));
            Assert.AreEqual("90", At(doc, table + "ss:Column/@ss:Width"));
            Assert.AreEqual("3", At(doc, table + "ss:Column/@ss:Index"));
            Assert.AreEqual("1", At(doc, table + "ss:Column/@ss:Hidden"));
            XmlNodeList cells = doc.SelectNodes("//ss:Row/ss:Cell", Ns(doc));
            Assert.AreEqual(2, cells.Count);
            Assert.AreEqual("s1", cells[0].Attributes["ss:StyleID"].Value);
            Assert.IsNull(cells[0].Attributes["ss:Formula"]);
            Assert.AreEqual("Number", cells[0].SelectSingleNode("ss:Data/@ss:Type", Ns(doc)).Value);
            Assert.AreEqual("1234.5", cells[0].InnerText);
            Assert.AreEqual("s2", cells[1].Attributes["ss:StyleID"].Value);
            Assert.AreEqual("=RC[-1]/10", cells[1].Attributes["ss:Formula"].Value);
        }

        [Test]
        public void AddRow_StartsSheet1_ThenReport2AtTheRowLimit()
        {
            ExcelExporter exporter = new ExcelExporter();
            // The loop runs 65537 times (0 through 65536). The first AddRow, with no sheet added,
            // opens "Sheet1"; it holds 65536 rows, and the last row opens "Report 2".
            for (int i = 0; i <= 65536; i++)
                exporter.AddRow();

            XmlDocument doc = CloseAndLoad(exporter);
            Assert.AreEqual(65536, doc.SelectNodes("//ss:Worksheet[@ss:Name='Sheet1']//ss:Row", Ns(doc)).Count);
            Assert.AreEqual(1, doc.SelectNodes("//ss:Worksheet[@ss:Name='Report 2']//ss:Row", Ns(doc)).Count);
        }

        [Test]
        public void Close_WithNoSheet_WritesNoDataSheetWithTheLastStyle()
        {
            ExcelExporter exporter = new ExcelExporter();
            // No worksheet is ever added, so Close writes a single "No Data" sheet, and its cell
            // takes the style added last (s2).
            exporter.AddStyle(new ExcelStyle());
            ExcelStyle bold = new ExcelStyle();
            bold.Bold = true;
            exporter.AddStyle(bold);

            XmlDocument doc = CloseAndLoad(exporter);
            XmlNodeList sheets = doc.SelectNodes("//ss:Worksheet", Ns(doc));
            Assert.AreEqual(1, sheets.Count);
            Assert.AreEqual("No Data", sheets[0].Attributes["ss:Name"].Value);
            Assert.AreEqual("s2", At(doc, "//ss:Row/ss:Cell/@ss:StyleID"));
        }

        [Test]
        public void GetStyleID_FindsTheStoredCopyWithEqualAttributes()
        {
            ExcelExporter exporter = new ExcelExporter();
            ExcelStyle style = new ExcelStyle();
            exporter.AddStyle(style);
            style.Italic = true;
            exporter.AddStyle(style);
            // Style 2 was added while Italic was true. Resetting Italic here and still finding 2
            // for an italic style shows that AddStyle stored a copy, and that GetStyleID matches
            // on attribute values, not on the object.
            style.Italic = false;

            ExcelStyle same = new ExcelStyle();
            Assert.AreEqual(1, exporter.GetStyleID(same));
            same.Italic = true;
            Assert.AreEqual(2, exporter.GetStyleID(same));
        }

        [Test]
        public void Create_ReportsExcelMissing_AndEveryLaterCallIsRefused()
        {
            ExcelExporter exporter = new ExcelExporter();
            // After Create fails, the exporter is in an error state, and the next call is refused
            // with a message of its own instead of being carried out.
            Exception ex = Assert.Throws<Exception>(() => exporter.Create(Path.Combine(mDir, "report")));
            StringAssert.Contains("Excel 2003 must be installed", ex.Message);

            ex = Assert.Throws<Exception>(() => exporter.AddRow());
            Assert.AreEqual("Excel Exporter: Previous error condition exists.", ex.Message);
        }

        [Test]
        public void AddColumn_BeforeAnySheet_Fails()
        {
            ExcelExporter exporter = new ExcelExporter();
            // With no worksheet added, there is nothing to take the column, so the call fails.
            Exception ex = Assert.Throws<Exception>(() => exporter.AddColumn(new ExcelColumn()));
            Assert.AreEqual("Error adding column.", ex.Message);
        }

        [Test]
        public void ConvertToXLS_WithoutExcel_FailsAndKeepsTheXml()
        {
            ExcelExporter exporter = new ExcelExporter();
            // Close with nothing added still writes ".xml"; the failed conversion leaves that file
            // in place and creates no ".xls".
            exporter.Close();
            Exception ex = Assert.Throws<Exception>(() => exporter.ConvertToXLS(true));
            Assert.AreEqual("Error converting XML to Excel format.", ex.Message);
            Assert.IsTrue(File.Exists(Path.Combine(mDir, ".xml")));
            Assert.IsFalse(File.Exists(Path.Combine(mDir, ".xls")));
        }
    }
}
