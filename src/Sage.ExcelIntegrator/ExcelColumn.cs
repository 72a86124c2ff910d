/*
 * Describes one worksheet column's width, auto-fit flag, optional position and visibility, and
 * writes them as a SpreadsheetML Column element. The worksheet stores a copy made with the copy
 * constructor when a column is added. Those copies are written ahead of the rows when the exporter
 * closes the workbook.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.ExcelIntegrator.ExcelColumn.2.0")]
    [Guid("335ACA85-8588-4c1d-A8F1-1626A80D97F0")]
    public class ExcelColumn : IExcelColumn
    {
        private bool mAutoFitWidth;
        private int mWidth;
        private int mIndex;
        private bool mHidden;
       
        public ExcelColumn()
        {
            mAutoFitWidth = true;
            mWidth = 0;
            mIndex = 0;
            mHidden = false;
        }

        /// <summary>
        /// Field-by-field copy; ExcelWorksheet.AddColumn uses it so later edits to the caller's
        /// object don't reach the stored column. Passing null throws NullReferenceException.
        /// </summary>
        public ExcelColumn(ExcelColumn column)
        {
            mAutoFitWidth = column.mAutoFitWidth;
            mWidth = column.mWidth;
            mIndex = column.mIndex;
            mHidden = column.mHidden;
        }

        public ExcelColumn(bool autoFitWidth, int width, int index, bool hidden)
        {
            mAutoFitWidth = autoFitWidth;
            mWidth = width;
            mIndex = index;
            mHidden = hidden;
        }

        #region Public Properties
        public bool AutoFitWidth
        {
            get
            {
                return mAutoFitWidth;
            }
            set
            {
                mAutoFitWidth = value;
            }
        }

        public int Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }
        
        public int Index
        {
            get
            {
                return mIndex;
            }
            set
            {
                mIndex = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return mHidden;
            }
            set
            {
                mHidden = value;
            }
        }
        #endregion

        #region .NET only methods
        /// <summary>
        /// AutoFitWidth (as 1 or 0) and Width are always written, while Index and Hidden are
        /// optional. The defaults produce &lt;Column ss:AutoFitWidth="1" ss:Width="0"/&gt;.
        /// </summary>
        public void WriteFormattedXML(XmlWriter writer)
        {
            writer.WriteStartElement(null, Constants.ELEMENT_COLUMN, null);
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_AUTOFITWIDTH
                , null
                , mAutoFitWidth ? "1" : "0"
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_WIDTH
                , null
                , mWidth.ToString()
                );
            // Zero is treated as unset and leaves the Index attribute out; any other value,
            // negative included, is written as it stands.
            if (mIndex != 0)
            {
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_INDEX
                    , null
                    , mIndex.ToString()
                    );
            }
            // Inside this branch mHidden is true, so the value written is always "1".
            if (mHidden)
            {
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_HIDDEN
                    , null
                    , mHidden ? "1" : "0"
                    );
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}
