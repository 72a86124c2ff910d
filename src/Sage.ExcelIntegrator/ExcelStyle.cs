/*
 * Describes one cell format (alignment, font, fill, border and number format) and writes it as a
 * SpreadsheetML Style element under a numeric ID. The exporter stores a copy made through the copy
 * constructor and finds existing matches with CompareTo, which tests all sixteen fields for
 * equality. It later calls WriteFormattedXML with the style's 1-based position. SetNumberFormat
 * appends to the stored format string rather than replacing it, so SetDefaultAttributes is the
 * only way in this type to clear it.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
    /// <summary>
    /// Member names are written verbatim as the ss:Horizontal value, so renaming a member changes
    /// the written markup.
    /// </summary>
    [ComVisible(true)]
    public enum HorizAlign
    {
        CenterAcrossSelection
        , Fill
        , Left
        , Right
        , Justify
        , Distributed
        , Center
        , Automatic
        , JustifyDistributed
    }

    [Guid("1E6359A1-E18C-46fb-B546-89305591B2EE")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("Sage.ExcelIntegrator.ExcelStyle.2.0")]
    public class ExcelStyle : IExcelStyle, IComparable
    {
        private HorizAlign mHorizontal;
        private VertAlign mVertical;
        private ReadingOrder mReadingOrder;
        private bool mWrapText;
        private string mFontName;
        private int mCharSet;
        private int mSize;
        /// <summary>
        /// Font color, written as #RRGGBB.
        /// </summary>
        private Color mColor;
        /// <summary>
        /// Fill color; white counts as no fill and writes no Interior element.
        /// </summary>
        private Color mInteriorColor;
        private bool mShowBorder;
        private bool mItalic;
        private bool mBold;
        /// <summary>
        /// Takes part only in comparisons; it is never written to the XML.
        /// </summary>
        private string mStyleName;
        /// <summary>
        /// Format code built up by SetNumberFormat; while it is empty, no NumberFormat element is
        /// written.
        /// </summary>
        private string mNumFormat;
        private bool mStrikethrough;
        private bool mUnderline;

        public ExcelStyle()
        {
            // Starts from the values set in SetDefaultAttributes.
            SetDefaultAttributes();
        }

        /// <summary>
        /// Copies every field, the number format string included; strings are immutable, so nothing
        /// done to the source later reaches the copy. A null style throws NullReferenceException.
        /// </summary>
        public ExcelStyle(ExcelStyle style)
        {
            mHorizontal = style.mHorizontal;
            mVertical = style.mVertical;
            mReadingOrder = style.mReadingOrder;
            mWrapText = style.mWrapText;
            mFontName = style.mFontName;
            mCharSet = style.mCharSet;
            mSize = style.mSize;
            mColor = style.mColor;
            mInteriorColor = style.mInteriorColor;
            mShowBorder = style.mShowBorder;
            mItalic = style.mItalic;
            mBold = style.mBold;
            mStyleName = style.mStyleName;
            mNumFormat = style.mNumFormat;
            mStrikethrough = style.mStrikethrough;
            mUnderline = style.mUnderline;
        }

        /// <summary>
        /// Compare attributes to find a match
        /// if match is found then compare will return 0
        /// else it will return -1 
        /// to use excellent BinarySearch
        /// </summary>
        /// <param name="obj">the compared object</param>
        /// <returns>a number that BinarySearch will use</returns>
        public int CompareTo(object obj)
        {
            // The cast fails for anything but an ExcelStyle, and null throws at the first field
            // read. The result is 0 when all sixteen fields are equal and -1 otherwise, never
            // positive, so this tests equality rather than giving an order.
            ExcelStyle style = (ExcelStyle)obj;
            bool found = true;

            found &= mHorizontal == style.mHorizontal;
            found &= mVertical == style.mVertical;
            found &= mReadingOrder == style.mReadingOrder;
            found &= mWrapText == style.mWrapText;
            found &= mFontName == style.mFontName;
            found &= mCharSet == style.mCharSet;
            found &= mSize == style.mSize;
            // Color's == also compares the stored name and known-color state, not just ARGB, so
            // Color.Black and Color.FromArgb(255, 0, 0, 0) count as different styles.
            found &= mColor == style.mColor;
            found &= mInteriorColor == style.mInteriorColor;
            found &= mShowBorder == style.mShowBorder;
            found &= mItalic == style.mItalic;
            found &= mBold == style.mBold;
            // StyleName counts toward a match even though it is never written, so styles that
            // differ only by name don't match each other in GetStyleID.
            found &= mStyleName == style.mStyleName;
            found &= mNumFormat == style.mNumFormat;
            found &= mStrikethrough == style.mStrikethrough;
            found &= mUnderline == style.mUnderline;

            if(found)
                return 0;
            else
                return -1;

        }

        /// <summary>
        /// Set the style attributes to default values
        /// </summary>
        public void SetDefaultAttributes()
        {
            // Defaults are left and top alignment, left-to-right reading, 11-point Calibri with
            // charset 1, black text on white, and no border, emphasis, name or number format. With
            // a white interior and an empty format, WriteFormattedXML leaves out the Interior and
            // NumberFormat elements.
            mHorizontal = HorizAlign.Left;
            mVertical = VertAlign.Top;
            mReadingOrder = ReadingOrder.LeftToRight;
            mWrapText = false;
            mFontName = Constants.DEFAULT_FONT;
            mCharSet = 1;
            mSize = 11;
            mColor = Color.Black;
            mInteriorColor = Color.White;
            mShowBorder = false;
            mItalic = false;
            mBold = false;
            mStyleName = "";
            mNumFormat = "";
            mStrikethrough = false;
            mUnderline = false;
        }

        #region Public Properties 
        /// <summary>
        /// horizontal align for the font
        /// </summary>
        public HorizAlign HorizAlignment
        {
            get
            {
                return mHorizontal;
            }
            set
            {
                mHorizontal = value;
            }
        }

        /// <summary>
        /// vertical align for the font
        /// </summary>
        public VertAlign VertAlignment
        {
            get
            {
                return mVertical;
            }
            set
            {
                mVertical = value;
            }
        }

        /// <summary>
        /// the reading order
        /// </summary>
        public ReadingOrder ReadingOrderProp
        {
            get
            {
                return mReadingOrder;
            }
            set
            {
                mReadingOrder = value;
            }
        }

        /// <summary>
        /// text wrapping in excel
        /// </summary>
        public bool WrapText
        {
            get
            {
                return mWrapText;
            }
            set
            {
                mWrapText = value;
            }
        }

        /// <summary>
        /// the name of the font used by cell
        /// </summary>
        public string FontName
        {
            get
            {
                return mFontName;
            }
            set
            {
                mFontName = value;
            }
        }

        /// <summary>
        /// CharSet of the font
        /// </summary>
        public int CharSet
        {
            get
            {
                return mCharSet;
            }
            set
            {
                mCharSet = value;
            }
        }

        /// <summary>
        /// size of the font
        /// </summary>
        public int FontSize
        {
            get
            {
                return mSize;
            }
            set
            {
                mSize = value;
            }
        }

        /// <summary>
        /// color of the font
        /// </summary>
        public Color FontColor
        {
            get
            {
                return mColor;
            }
            set
            {
                mColor = value;
            }
        }

        /// <summary>
        /// color of the cell's background
        /// </summary>
        public Color InteriorColor
        {
            get
            {
                return mInteriorColor;
            }
            set
            {
                mInteriorColor = value;
            }
        }

        /// <summary>
        /// show the cell's border
        /// </summary>
        public bool ShowBorder
        {
            get
            {
                return mShowBorder;
            }
            set
            {
                mShowBorder = value;
            }
        }

        /// <summary>
        /// show font in italic
        /// </summary>
        public bool Italic
        {
            get
            {
                return mItalic;
            }
            set
            {
                mItalic = value;
            }
        }

        /// <summary>
        /// show font in bold
        /// </summary>
        public bool Bold
        {
            get
            {
                return mBold;
            }
            set
            {
                mBold = value;
            }
        }

        /// <summary>
        /// show font in strikethrough mode
        /// </summary>
        public bool Strikethrough
        {
            get
            {
                return mStrikethrough;
            }
            set
            {
                mStrikethrough = value;
            }
        }

        /// <summary>
        /// show font as underlined
        /// </summary>
        public bool Underline
        {
            get
            {
                return mUnderline;
            }
            set
            {
                mUnderline = value;
            }
        }

        /// <summary>
        /// the internal used to compare styles
        /// </summary>
        public string StyleName
        {
            get
            {
                return mStyleName;
            }
            set
            {
                mStyleName = value;
            }
        }
        #endregion

        /// <summary>
        /// set the cell's number format
        /// </summary>
        public void SetNumberFormat(
            int numberDecimals
            , bool dispCommas
            , NumberProperty numberProp
            )
        {
            // Pieces are appended to mNumFormat without clearing it first, so a second call
            // extends the previous format. For example, (2, true, Dollar) on an empty format gives
            // "$" + "#,##" + "0" + ".00" = "$#,##0.00".
            if(numberProp == NumberProperty.Dollar)
                mNumFormat += Constants.DOLLAR_SIGN;

            // Percent formats skip the thousands separator even when dispCommas is true, so (1,
            // true, Percent) gives "0.0%".
            if(dispCommas && numberProp != NumberProperty.Percent)
                mNumFormat += Constants.COMMA_NUMBER_FORMAT;

            //always display zero
            mNumFormat += Constants.ZERO_FORMAT;

            //add the decimal places
            if(numberDecimals>0)
            {
                // Zero or negative numberDecimals skip the decimal point entirely, leaving just
                // "0" for a format without a dollar sign, commas or percent sign.
                mNumFormat += ".";
                // One "0" per decimal place, so 3 decimals give ".000".
                for(int i=1; i<=numberDecimals; i++)
                {
                    mNumFormat += Constants.ZERO_FORMAT;
                }
            }

            // The percent sign goes last, after the decimals, as in "0.00%".
            if(numberProp == NumberProperty.Percent)
                mNumFormat += Constants.PERCENT_SIGN;
        }

        #region Write Formatted XML
        /// <summary>
        /// Writes &lt;Style ss:ID="s{styleID}"&gt;, always with Alignment and Font; Borders,
        /// Interior and NumberFormat appear only when the style sets them. The ID must equal the
        /// StyleIndex that cells use, which the exporter ensures by passing position plus one.
        /// </summary>
        public void WriteFormattedXML(XmlWriter writer, int styleID)
        {
            writer.WriteStartElement(null, Constants.ELEMENT_STYLE, null);
            writer.WriteAttributeString(Constants.NAMESPACE_SS, "ID", null, Constants.STYLE_INDEX_CHAR + styleID.ToString());

            writer.WriteStartElement(Constants.ELEMENT_ALIGNMENT);
            // Enum names are written as text, e.g. HorizAlign.Center writes "Center"; VertAlign
            // and ReadingOrder are written the same way.
            writer.WriteAttributeString(
            Constants.NAMESPACE_SS
            , Constants.ATTRIBUTE_HORIZONTAL
            , null
            , mHorizontal.ToString()
            );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_VERTICAL
                , null
                , mVertical.ToString()
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_READING_ORDER
                , null
                , mReadingOrder.ToString()
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_WRAP_TEXT
                , null
                , mWrapText ? "1" : "0"
                );
            writer.WriteEndElement();

            // A border always covers all four sides (Bottom, Left, Right and Top, in that order),
            // each continuous with weight 3; there is no per-side setting.
            if (mShowBorder)
            {
                writer.WriteStartElement(Constants.ELEMENT_BORDERS);

                writer.WriteStartElement(Constants.ELEMENT_BORDER);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_POSITION
                    , null
                    , "Bottom"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_LINE_STYLE
                    , null
                    , "Continuous"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_WEIGHT
                    , null
                    , "3"
                    );
                writer.WriteEndElement();

                writer.WriteStartElement(Constants.ELEMENT_BORDER);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_POSITION
                    , null
                    , "Left"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_LINE_STYLE
                    , null
                    , "Continuous"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_WEIGHT
                    , null
                    , "3"
                    );
                writer.WriteEndElement();

                writer.WriteStartElement(Constants.ELEMENT_BORDER);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_POSITION
                    , null
                    , "Right"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_LINE_STYLE
                    , null
                    , "Continuous"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_WEIGHT
                    , null
                    , "3"
                    );
                writer.WriteEndElement();

                writer.WriteStartElement(Constants.ELEMENT_BORDER);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_POSITION
                    , null
                    , "Top"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_LINE_STYLE
                    , null
                    , "Continuous"
                    );
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_WEIGHT
                    , null
                    , "3"
                    );
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            // FontName, CharSet, Size, Color, Bold and Italic are always written; StrikeThrough
            // and Underline appear only when switched on.
            writer.WriteStartElement(Constants.ELEMENT_FONT);
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_FONT_NAME
                , null
                , mFontName.ToString()
                );
            // CharSet uses the x prefix, which Close declares on the Workbook element, unlike the
            // ss prefix of the other Font attributes.
            writer.WriteAttributeString(
                "x"
                , Constants.ATTRIBUTE_CHAR_SET
                , null
                , mCharSet.ToString()
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_SIZE
                , null
                , mSize.ToString()
                );
            // For an opaque color, ToArgb prints eight hex digits, AARRGGBB, and dropping the
            // first two leaves RRGGBB. Color.Red, for example, is FF FF0000 and becomes "#FF0000".
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_COLOR
                , null
                , "#" + mColor.ToArgb().ToString("X").Remove(0, 2)
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_BOLD
                , null
                , mBold ? "1" : "0"
                );
            writer.WriteAttributeString(
                Constants.NAMESPACE_SS
                , Constants.ATTRIBUTE_ITALIC
                , null
                , mItalic ? "1" : "0"
                );
            if (mStrikethrough)
            {
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_STRIKE_THROUGH
                    , null
                    , mStrikethrough ? "1" : "0"
                    );
            }
            if (mUnderline)
            {
                // Underline is always written in the single style.
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_UNDERLINE
                    , null
                    , "Single"
                    );
            }
            writer.WriteEndElement();

            // Equals compares the same way as ==, so only the named Color.White skips the fill; a
            // white built from ARGB values still writes a solid Interior.
            if (!mInteriorColor.Equals(Color.White))
            {
                writer.WriteStartElement(Constants.ELEMENT_INTERIOR);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_COLOR
                    , null
                    , "#" + mInteriorColor.ToArgb().ToString("X").Remove(0, 2)
                    );
                // The fill is always a solid pattern in the interior color.
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_PATTERN
                    , null
                    , Constants.ATTRIBUTE_SOLID
                    );
                writer.WriteEndElement();
            }

            // The element is written only once SetNumberFormat has added text, and that text is
            // written exactly as built.
            if (mNumFormat.Length > 0)
            {
                writer.WriteStartElement(Constants.ELEMENT_NUMBER_FORMAT);
                writer.WriteAttributeString(
                    Constants.NAMESPACE_SS
                    , Constants.ATTRIBUTE_FORMAT
                    , null
                    , mNumFormat
                    );
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion

    }
}
