/*
 * Holds one cell's style number, data type, text value and optional formula, and serializes them
 * as a SpreadsheetML Cell element into whatever writer the worksheet passes in. The exporter's
 * AddCell writes the cell into the worksheet's current row at once, so later changes to the same
 * instance don't alter cells already added, and one instance can be reused for many cells.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    /// <summary>
    /// Member names are written verbatim as the ss:Type value, so renaming String or Number changes
    /// the output.
    /// </summary>
    [ComVisible(true)]
    public enum CellDataType
    {
        String
        , Number
    }

    [Guid("3AFF78C8-E742-4f73-A04F-69C804C3C556")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.ExcelIntegrator.ExcelCell.2.0")]
    [ComVisible(true)]
    public class ExcelCell : IExcelCell
    {
        private int mStyleIndex;
        private CellDataType mDataType;
        private string mCellValue;
        private string mFormula;

        public ExcelCell()
        {
            SetDefaultAttributes();
        }    
        
        /// <summary>
        /// Set all Cell attributes to default values
        /// </summary>
		public void SetDefaultAttributes()
		{
            // The default style 0 is a number AddStyle never returns, because its numbering starts
            // at 1; the type defaults to String, and value and formula to empty strings.
            mStyleIndex = 0;
            mDataType = CellDataType.String;
            mCellValue = "";
            mFormula = "";
		}

        /// <summary>
        /// Index for the cells assigned style in the Excel Spreadsheet
        /// </summary>
        public int StyleIndex
        {
            get
            {
                return mStyleIndex;
            }
            set
            {
                mStyleIndex = value;
            }
        }

        /// <summary>
        /// Cell data type (string, double)
        /// </summary>
        public CellDataType DataType
        {
            get
            {
                return mDataType;
            }
            set
            {
                mDataType = value;
            }
        }

        /// <summary>
        /// Value to be displayed in the cell
        /// </summary>
        public string CellValue
        {
            get
            {
                return mCellValue;
            }
            set
            {
                mCellValue = value;
            }
        }

        public string Formula
        {
            get
            {
                return mFormula;
            }
            set
            {
                mFormula = value;
            }
        }

        #region .Net only methods
        /// <summary>
        /// Writes &lt;Cell ss:StyleID="s{index}"&gt;, adding ss:Formula only when a formula is set,
        /// then a Data child typed from the enum name. For example, style 3, Number and "12.5" give
        /// &lt;Cell ss:StyleID="s3"&gt;&lt;Data ss:Type="Number"&gt;12.5&lt;/Data&gt;&lt;/Cell&gt;.
        /// The ss prefix is passed with a null namespace, so the writer must already have xmlns:ss
        /// in scope, which the worksheet's Root element provides.
        /// </summary>
        public void WriteFormattedXML(XmlWriter writer)
        {
            writer.WriteStartElement(Constants.ELEMENT_CELL);

            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_STYLEID
                , null
                , Constants.STYLE_INDEX_CHAR + mStyleIndex.ToString()
                );

            if (!string.IsNullOrEmpty(mFormula))
            {
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_FORMULA
                    , null
                    , mFormula
                    );
            }

            writer.WriteStartElement(Constants.ELEMENT_DATA);

            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_TYPE
                , null
                , mDataType.ToString()
                );

            // WriteString escapes markup characters such as < and & in the value.
            writer.WriteString(mCellValue);

            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        #endregion
    
    }
}
