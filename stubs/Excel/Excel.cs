// Stand-in for Microsoft.Office.Interop.Excel, the COM interop assembly of the Excel host
// program. Excel cannot be installed or run here: no COM class is registered for it, so creating
// its Application fails as it does wherever Excel is missing, and Sage.ExcelIntegrator's Create
// reports Excel missing. These are only the members its Create and ConvertToXLS call.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The running Excel program.</summary>
    public interface Application
    {
        string Version { get; }

        bool DisplayAlerts { get; set; }

        Workbooks Workbooks { get; }

        void Quit();
    }

    /// <summary>The open workbooks of the program.</summary>
    public interface Workbooks
    {
        Workbook Open(string Filename);
    }

    /// <summary>One open workbook.</summary>
    public interface Workbook
    {
        void SaveAs(object Filename, object FileFormat);

        void Close(object SaveChanges);
    }

    /// <summary>File formats SaveAs writes.</summary>
    public enum XlFileFormat
    {
        /// <summary>Excel 97-2003 workbook (.xls).</summary>
        xlWorkbookNormal
    }
}
