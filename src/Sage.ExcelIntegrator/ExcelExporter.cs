/*
 * Collects styles, columns, rows and cells through a COM-visible API and writes them as one
 * SpreadsheetML workbook when Close is called. Create checks for an Excel installation and stores
 * the file name. AddStyle registers styles and returns 1-based IDs that cells reference;
 * AddWorksheet, AddColumn, AddRow and AddCell feed content into the last worksheet in the list.
 * Close writes the styles and then every worksheet to the file name plus ".xml". Any failure sets
 * an error flag, after which every method except StyleCount throws at once, so a failed instance
 * must be replaced.
 */
using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    [ComVisible(true)]
    [ProgId("Sage.ExcelIntegrator.ExcelExporter.2.0")]
    [Guid("8AD22661-1768-4b8b-ABDC-1CE3BF5CDC53")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class ExcelExporter : IExcelExporter
    {
        /// <summary>
        /// Styles in registration order; an entry's position plus one is its style ID.
        /// </summary>
        private ArrayList mStyles;
        /// <summary>
        /// Worksheets in creation order; the last entry receives every column, row and cell.
        /// </summary>
        private ArrayList mWorksheets;
        private string mFileName;
        private bool mErrors;
		/// <summary>
		/// Number for the next overflow sheet; it starts at 2, so the first overflow sheet is
		/// "Report 2".
		/// </summary>
		private int mReportContCounter = 2;

        public ExcelExporter()
        {
            mErrors = false;
            mStyles = new ArrayList();
            mWorksheets = new ArrayList();
        }

        /// <summary>
        /// Must run before Close, which builds its path from the stored name; without Create the
        /// name is null and the path becomes just ".xml".
        /// </summary>
        public void Create(string fileName)
        {
            CheckForError();

            try
            {
                Microsoft.Office.Interop.Excel.Application app;
                try
                {
                    // Declare the type from the COM CLSID 
                    // Excel "Application" object reference 
                    Type type = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
                    // Make the instance of Excel we want to look at.
                    app = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(type);
                }
                catch
                {
                    throw new Exception(Constants.MESSAGE_MSEXCEL_2002);
                }


                // For a version such as "11.0", LastIndexOf finds the dot at position 2 and
                // Remove(2, 2) leaves "11", which converts to 11 and passes the check below. A
                // version string with no dot makes Remove throw, and the outer catch turns that
                // into the error state.
                string version = app.Version;
                int lastIndex = version.LastIndexOf(System.Convert.ToChar("."));
                version = version.Remove(lastIndex, version.Length - lastIndex);

                // The application is quit, released and dropped once the version is read. Only the
                // version number is needed from the application.
                app.Quit();
                Marshal.ReleaseComObject(app);
                app = null;
                Single ver = System.Convert.ToSingle(version);
                // Versions below 10 are refused with the same message as a failed launch.
                if (ver < 10)
                {
                    throw new Exception(Constants.MESSAGE_MSEXCEL_2002);
                }

                mFileName = fileName;
            }
            catch (Exception ex)
            {
                mErrors = true;
                // Reuses the inner exception's message as the outer one, so the caller sees the
                // text of whichever throw happened.
                throw new Exception(ex.Message, ex);
            }
        }

        public void AddWorksheet(string name)
        {
            CheckForError();

            try
            {
                mWorksheets.Add(new ExcelWorksheet(name));
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_ADD_WORKSHEET, ex);
            }
        }

        public int AddStyle(IExcelStyle style)
        {
            CheckForError();

            try
            {
                ExcelStyle newStyle = new ExcelStyle((ExcelStyle)style);
                // ArrayList.Add returns the new zero-based index, so the first style gets ID 1 and
                // the second ID 2. A copy is stored, so later changes to the caller's style have
                // no effect; a style that isn't an ExcelStyle fails the cast and sets the error
                // flag.
                return (mStyles.Add(newStyle)) + 1;
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_ADD_STYLE, ex);
            }

        }

        public void AddColumn(IExcelColumn column)
        {
            CheckForError();

            try
            {
                // With no worksheet yet, CurrentWorksheet fails on index -1, so columns can only
                // be added after AddWorksheet or AddRow has created a sheet.
                CurrentWorksheet.AddColumn(column);

            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_ADD_COLUMN, ex);
            }
        }

        public void AddRow()
        {
            CheckForError();

            try
            {
				// The first AddRow on an empty exporter creates "Sheet1". Once the current sheet
				// holds MAX_EXCEL_SPREADSHEET_ROWS rows (65536), the next call opens "Report 2"
				// and the new row goes there.
				if (mWorksheets.Count <= 0)
				{
					AddWorksheet(Constants.WORKSHEET_NAME + (mWorksheets.Count + 1).ToString());
				}
				//Start a new worksheet once the current one reaches the row limit
				else if (mWorksheets.Count > 0 && CurrentWorksheet.RowCount >= Constants.MAX_EXCEL_SPREADSHEET_ROWS)
				{
					AddWorksheet(Constants.WORKSHEET_REPORT_NAME + " " + mReportContCounter.ToString());
					mReportContCounter ++;
				}
				
                CurrentWorksheet.AddRow();
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_ADD_ROW, ex);
            }

        }

        public void AddCell(IExcelCell cell)
        {
            CheckForError();

            try
            {
                // The cell is written at once into the row most recently opened by AddRow on the
                // last worksheet.
                CurrentWorksheet.AddCell(cell);
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_ADD_CELL, ex);
            }

        }

        /// <summary>
        /// Scans for the first registered style whose fields all equal the given one and returns
        /// its position plus one; a match at index 2, for example, returns 3.
        /// </summary>
        public int GetStyleID(IExcelStyle style)
        {
            CheckForError();

            try
            {
                if (style != null)
                {
                    for (int i = 0; i < mStyles.Count; i++)
                    {
                        if (((ExcelStyle)mStyles[i]).CompareTo(style) == 0)
                            return i + 1;
                    }
                }
                // Reached when no style matched or style is null. The result is
                // ArrayList.BinarySearch plus one, and the search uses ExcelStyle.CompareTo, which
                // returns only 0 or -1.
                return (mStyles.BinarySearch((ExcelStyle)style) + 1);
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_GET_STYLEID, ex);
            }

        }

        public int StyleCount
        {
            get
            {
                return mStyles.Count;
            }
        }

        /// <summary>
        /// Writes the whole workbook in one pass. The output writer is opened here and closed at
        /// the end, and each worksheet's row buffer is closed right after it has been copied out.
        /// </summary>
        public void Close()
        {
            CheckForError();

            try
            {

                XmlTextWriter xmlWriter = new XmlTextWriter(mFileName + Constants.EXTENSION_XML, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = System.Xml.Formatting.Indented;

                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement(Constants.ELEMENT_WORKBOOK);
                // Declares the default namespace and the o, x and ss prefixes on the root element;
                // the style and cell writers depend on these when they pass only a prefix.
                xmlWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, null, null, "urn:schemas-microsoft-com:office:spreadsheet");
                xmlWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, "o", null, "urn:schemas-microsoft-com:office:office");
                xmlWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, "x", null, "urn:schemas-microsoft-com:office:excel");
                xmlWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, Constants.NAMESPACE_SS, null, "urn:schemas-microsoft-com:office:spreadsheet");

                xmlWriter.WriteStartElement(Constants.ELEMENT_EXCEL_WORKBOOK);
                xmlWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, null, null, "urn:schemas-microsoft-com:office:excel");
                // Sets manual calculation in the workbook options.
                xmlWriter.WriteElementString(Constants.ELEMENT_CALCULATION, Constants.MANUAL_CALCULATION);
                xmlWriter.WriteElementString(Constants.ELEMENT_DO_NOT_CALCULATE, null);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement(Constants.ELEMENT_STYLES);
                // ExcelStyle doesn't override Equals, so IndexOf finds this very instance and each
                // style is written with the same ID that AddStyle returned.
                foreach (ExcelStyle thisStyle in mStyles)
                {
                    thisStyle.WriteFormattedXML(xmlWriter, (mStyles.IndexOf(thisStyle) + 1));
                }
                xmlWriter.WriteEndElement(); //-- Styles

                // With no worksheets, a "No Data" sheet holding one empty cell is added so the
                // workbook still contains a sheet. The cell uses the last registered style's ID,
                // or 0 when there are none; no style is added here, since the styles are already
                // written.
                if (mWorksheets.Count == 0)
                {
                    ExcelCell cell = new ExcelCell();
                    cell.StyleIndex = mStyles.Count;
                    AddWorksheet(Constants.NO_DATA);
                    AddRow();
                    AddCell(cell);
                }

                // Worksheets that never received a row write nothing.
                foreach (ExcelWorksheet thisWorksheet in mWorksheets)
                {
                    thisWorksheet.WriteFormattedXML(xmlWriter);
                    thisWorksheet.CloseRowsWriter();
                }
                xmlWriter.WriteEndElement(); //-- WorkBook

                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                mErrors = true;
                throw new Exception(Constants.ERROR_CLOSING_XMLSS, ex);
            }

        }

        /// <summary>
        /// The last worksheet in the list; with none it throws ArgumentOutOfRangeException, which
        /// each caller turns into its own error.
        /// </summary>
        private ExcelWorksheet CurrentWorksheet
        {
            get
            {
                return (ExcelWorksheet)mWorksheets[mWorksheets.Count - 1];
            }
        }

        /// <summary>
        /// Runs outside the callers' try blocks, so its exception is neither wrapped again nor used
        /// to set the flag a second time.
        /// </summary>
        private void CheckForError()
        {
            if (mErrors)
                throw new Exception(Constants.ERROR_PREVIOUS_ERROR);
        }

    }
}
