using System;
using System.IO;

namespace Sage.ExcelIntegrator
{
    public partial class ExcelExporter
    {
        /// <summary>
        /// Opens the file written by Close in the spreadsheet application, saves it beside it in
        /// the Excel 97-2003 format (".xls"), then closes it and quits the application. The ".xml"
        /// file is deleted only after a successful save, and only when asked.
        /// </summary>
        public void ConvertToXLS(bool deleteXMLFile)
        {
            CheckForError();

            try
            {
                // Started through the same COM CLSID that Create checks.
                Type type = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
                Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(type);
                try
                {
                    // No prompt may stop an unattended save over an existing ".xls".
                    app.DisplayAlerts = false;
                    // The application runs in its own folder, so it is given full paths.
                    string path = Path.GetFullPath(mFileName);
                    Microsoft.Office.Interop.Excel.Workbook book = app.Workbooks.Open(path + Constants.EXTENSION_XML);
                    book.SaveAs(path + Constants.EXTENSION_XLS, Microsoft.Office.Interop.Excel.XlFileFormat.xlWorkbookNormal);
                    book.Close(false);

                    if (deleteXMLFile)
                        File.Delete(path + Constants.EXTENSION_XML);
                }
                finally
                {
                    app.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
                }
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_CONVERTING, ex);
            }
        }
    }
}
