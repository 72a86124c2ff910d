/*
 * Holds the shared strings and limits that the exporter classes use to build SpreadsheetML. These
 * are element and attribute names, the ss prefix, number-format pieces and the error messages that
 * each exporter method wraps its failures in. The fields are static and not readonly, so any
 * assignment changes them for every exporter in the process. The writers in the other files
 * combine these values, for example STYLE_INDEX_CHAR with a style number, so a change here alters
 * the markup all of them produce.
 */
using System;

namespace Sage.ExcelIntegrator
{
    internal class Constants
    {
        /// <summary>
        /// The private constructor stops the class from being instantiated; callers read the fields
        /// through the type name.
        /// </summary>
        private Constants()
        { }
        //rows per worksheet before a new worksheet is started
		public static int MAX_EXCEL_SPREADSHEET_ROWS = 65536;
		/// <summary>
		/// Create throws this both when the Excel COM object can't be created and when its major
		/// version is below 10.
		/// </summary>
		public static string MESSAGE_MSEXCEL_2002 = (
			"The system did not correctly create an Excel file." + "\r\n" +
            "Excel 2003 must be installed in order" + "\r\n" +
            "to export Solvinor reports to Excel.");

        /// <summary>
        /// Each ERROR_ message becomes the outer exception's message in the matching ExcelExporter
        /// method, with the original failure kept as the inner exception.
        /// </summary>
        public static string ERROR_CREATE = "Error in Create method.";
        public static string ERROR_ADD_WORKSHEET = "Error adding worksheet.";
        public static string ERROR_ADD_STYLE = "Error adding style.";
        public static string ERROR_ADD_COLUMN = "Error adding column.";
        public static string ERROR_ADD_ROW = "Error adding row.";
        public static string ERROR_ADD_CELL = "Error adding cell.";
        public static string ERROR_ADD_STYLEID = "Error adding style id.";
        public static string ERROR_GET_STYLEID = "Error getting style id.";
        public static string ERROR_CLOSING_XMLSS = "Error closing XMLSS file.";
        public static string ERROR_CONVERTING = "Error converting XML to Excel format.";
        /// <summary>
        /// CheckForError throws this once any earlier call on the same exporter has failed, so
        /// every later call on that instance stops here.
        /// </summary>
        public static string ERROR_PREVIOUS_ERROR = "Excel Exporter: Previous error condition exists.";


        public static string EXTENSION_XML = ".xml";
        public static string EXTENSION_XLS = ".xls";
        public static string WORKSHEET_NAME = "Sheet";
        /// <summary>
        /// AddRow appends a space and a counter that starts at 2, giving "Report 2", "Report 3" and
        /// so on for overflow sheets. The first automatic sheet instead gets WORKSHEET_NAME plus 1,
        /// i.e. "Sheet1".
        /// </summary>
        public static string WORKSHEET_REPORT_NAME = "Report"; //numbered on subsequent worksheets
        public static string DEFAULT_FONT = "Calibri";
        public static string DOLLAR_SIGN = "$";
        public static string PERCENT_SIGN = "%";
        /// <summary>
        /// SetNumberFormat builds a format code from these pieces; for example, a dollar sign,
        /// commas and two decimals give "$#,##0.00".
        /// </summary>
        public static string COMMA_NUMBER_FORMAT = "#,##";
        public static string ZERO_FORMAT = "0";
        /// <summary>
        /// Prefix for spreadsheet attributes. It resolves only because the Workbook element and
        /// each worksheet's Root buffer declare xmlns:ss, so both declarations must keep using this
        /// exact string.
        /// </summary>
        public static string NAMESPACE_SS = "ss";
        public static string NAMESPACE_XMLNS = "xmlns";
        /// <summary>
        /// Style IDs are written as this letter followed by the number, e.g. "s3"; ExcelCell's
        /// StyleID and ExcelStyle's ID both use it, which is what makes them match.
        /// </summary>
        public static string STYLE_INDEX_CHAR = "s";
        public static string NO_DATA = "No Data";
        public static string MANUAL_CALCULATION = "ManualCalculation";
        public static string ELEMENT_CELL = "Cell";
        public static string ELEMENT_DATA = "Data";
        public static string ELEMENT_COLUMN = "Column";
        public static string ELEMENT_WORKBOOK = "Workbook";
        public static string ELEMENT_EXCEL_WORKBOOK = "ExcelWorkbook";
        public static string ELEMENT_STYLES = "Styles";
        public static string ELEMENT_STYLE = "Style";
        public static string ELEMENT_ALIGNMENT = "Alignment";
        public static string ELEMENT_BORDERS = "Borders";
        public static string ELEMENT_BORDER = "Border";
        public static string ELEMENT_FONT = "Font";
        public static string ELEMENT_INTERIOR = "Interior";
        public static string ELEMENT_NUMBER_FORMAT = "NumberFormat";
        /// <summary>
        /// Wrapper element that exists only inside each worksheet's in-memory row buffer; only its
        /// Row children are copied into the output.
        /// </summary>
        public static string ELEMENT_ROOT = "Root";
        public static string ELEMENT_ROW = "Row";
        public static string ELEMENT_WORKSHEET = "Worksheet";
        public static string ELEMENT_TABLE = "Table";
        public static string ELEMENT_WORKSHEET_OPTS = "WorksheetOptions";
        public static string ELEMENT_CALCULATION = "Calculation";
        public static string ELEMENT_DO_NOT_CALCULATE = "DoNotCalculateBeforeSave";
        public static string ATTRIBUTE_STYLEID = "StyleID";
        public static string ATTRIBUTE_TYPE = "Type";
        public static string ATTRIBUTE_AUTOFITWIDTH = "AutoFitWidth";
        public static string ATTRIBUTE_WIDTH = "Width";
        public static string ATTRIBUTE_HORIZONTAL = "Horizontal";
        public static string ATTRIBUTE_VERTICAL = "Vertical";
        public static string ATTRIBUTE_READING_ORDER = "ReadingOrder";
        public static string ATTRIBUTE_WRAP_TEXT = "WrapText";
        public static string ATTRIBUTE_POSITION = "Position";
        public static string ATTRIBUTE_LINE_STYLE = "LineStyle";
        public static string ATTRIBUTE_WEIGHT = "Weight";
        public static string ATTRIBUTE_FONT_NAME = "FontName";
        public static string ATTRIBUTE_CHAR_SET = "CharSet";
        public static string ATTRIBUTE_SIZE = "Size";
        public static string ATTRIBUTE_COLOR = "Color";
        public static string ATTRIBUTE_BOLD = "Bold";
        public static string ATTRIBUTE_ITALIC = "Italic";
        public static string ATTRIBUTE_STRIKE_THROUGH = "StrikeThrough";
        public static string ATTRIBUTE_UNDERLINE = "Underline";
        public static string ATTRIBUTE_PATTERN = "Pattern";
        public static string ATTRIBUTE_SOLID = "Solid";
        public static string ATTRIBUTE_FORMAT = "Format";
        public static string ATTRIBUTE_AUTOFITHEIGHT = "AutoFitHeight";
        public static string ATTRIBUTE_HEIGHT = "Height";
        public static string ATTRIBUTE_NAME = "Name";
        /// <summary>
        /// The Table element always gets this attribute with the fixed value 256, whatever columns
        /// were added.
        /// </summary>
        public static string ATTRIBUTE_EX_COLUMN_COUNT = "ExpandedColumnCount";
        public static string ATTRIBUTE_NOT_DISP_GRID_LINES = "<DoNotDisplayGridlines/>";
        public static string ATTRIBUTE_NOT_DISP_OUTLINE = "<DoNotDisplayOutline/>";
        public static string ATTRIBUTE_FORMULA = "Formula";
        public static string ATTRIBUTE_INDEX = "Index";
        public static string ATTRIBUTE_HIDDEN = "Hidden";


    }
}
