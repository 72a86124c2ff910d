/*
 * Buffers one worksheet's rows as XML in memory and later copies them into the workbook output
 * after its column definitions. AddRow and AddCell write straight into a MemoryStream-backed
 * writer whose Root element declares the ss namespace, so the buffer is well formed on its own.
 * WriteFormattedXML closes the open Row and Root, rewinds the stream and copies out only the Row
 * elements. The exporter calls WriteFormattedXML and then CloseRowsWriter for each sheet, in that
 * order.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace Sage.ExcelIntegrator
{
    internal class ExcelWorksheet
    {
        private XmlTextWriter mRowsWriter;
        private ArrayList mColumns;
        private string mName;
        /// <summary>
        /// True until the first AddRow; while it is true, no Root or Row has been opened and the
        /// sheet is skipped on output.
        /// </summary>
        private bool mFirstRow;
        /// <summary>
        /// Rows added so far; the exporter compares this with the row limit to decide when to start
        /// a new sheet.
        /// </summary>
        private int mRowCount;

        public ExcelWorksheet(string sName)
        {
            mRowsWriter = new XmlTextWriter(new System.IO.MemoryStream(), System.Text.Encoding.UTF8);
            mColumns = new ArrayList();
            mFirstRow = true;

            mName = sName;
            mRowCount = 0;
        }

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        public int RowCount
        {
            get{ return mRowCount;}
        }

        /// <summary>
        /// Closing the writer also closes its MemoryStream, so WriteFormattedXML can't read the
        /// rows again after this.
        /// </summary>
        public void CloseRowsWriter()
        {
            mRowsWriter.Close();
        }

        public void AddColumn(IExcelColumn column)
        {
            // The cast fails for any other IExcelColumn implementation; the copy keeps later edits
            // by the caller out of the stored column.
            ExcelColumn newColumn = new ExcelColumn((ExcelColumn)column);
            mColumns.Add(newColumn);
        }

        /// <summary>
        /// Every call except the first closes the previous Row; the first opens Root instead. Each
        /// call then starts a new Row with auto-fit height and height 15, which stays open for the
        /// cells that follow.
        /// </summary>
        public void AddRow()
        {
            int result = 0;

            mRowCount++;

            if (mFirstRow == false)
            {
                mRowsWriter.WriteEndElement();   //-- Row
            }

            else
            {
                mRowsWriter.WriteStartElement(Constants.ELEMENT_ROOT);
                mRowsWriter.WriteAttributeString(
                    Constants.NAMESPACE_XMLNS
                    , null
                    , null
                    , "urn:schemas-microsoft-com:office:spreadsheet"
                    );
                mRowsWriter.WriteAttributeString(
                    Constants.NAMESPACE_XMLNS
                    , Constants.NAMESPACE_SS
                    , null
                    , "urn:schemas-microsoft-com:office:spreadsheet"
                    );

                mFirstRow = false;

            }

            mRowsWriter.WriteStartElement(Constants.ELEMENT_ROW);
            mRowsWriter.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_AUTOFITHEIGHT
                , null
                , "1"
                );
            mRowsWriter.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_HEIGHT
                , null
                , "15"
                );

            //flush the writer every 1000 rows to improve .NET performance.
            Math.DivRem(mRowCount, 1000, out result);
            // DivRem leaves the remainder of mRowCount / 1000 in result, so rows 1000, 2000 and so
            // on flush the buffered text into the stream.
            if (result == 0)
            {
                mRowsWriter.Flush();
            }
        }

        /// <summary>
        /// Writes into the currently open Row; before any AddRow there is neither a Row nor a Root
        /// to hold the cell.
        /// </summary>
        public void AddCell(IExcelCell cell)
        {
            ((ExcelCell)cell).WriteFormattedXML(mRowsWriter);
        }

        public void WriteFormattedXML(XmlTextWriter writer)
        {
            //Only write the worksheet if there is atleast one Row
            if (mFirstRow == true)
                return;

            // Closes the Row left open by the last AddRow and the Root from the first one, so the
            // buffer holds a complete document before it is read back.
            mRowsWriter.WriteEndElement(); 		//--Row
            mRowsWriter.WriteEndElement(); 		//--Root

            writer.WriteStartElement(Constants.ELEMENT_WORKSHEET);
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_NAME
                , null
                , mName
                );

            writer.WriteStartElement(Constants.ELEMENT_TABLE);
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_EX_COLUMN_COUNT
                , null
                , "256"
                );

            foreach (ExcelColumn column in mColumns)
            {
                column.WriteFormattedXML(writer);
            }

            // Flushing pushes pending text into the MemoryStream before the seek; without it the
            // reader would miss the end of the buffer.
            mRowsWriter.Flush();
            mRowsWriter.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            XmlTextReader reader = new XmlTextReader(mRowsWriter.BaseStream);
            reader.MoveToContent();

            // WriteNode copies a whole Row subtree and moves the reader past it, so only other
            // nodes need an explicit Read, and the Root wrapper itself is never copied.
            while (reader.EOF == false)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == Constants.ELEMENT_ROW)
                {
                    writer.WriteNode(reader, true);
                }
                else
                {
                    reader.Read();
                }
            }
            
            writer.WriteEndElement();       //--Table
            writer.WriteEndElement();       //--Worksheet
        }
    }
}
