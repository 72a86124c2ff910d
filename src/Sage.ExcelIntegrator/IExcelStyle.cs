#region Using Directives

using System.Drawing;
using System.Runtime.InteropServices;

#endregion

namespace Sage.ExcelIntegrator
{
  /// <summary>
  /// Optional vertical alignment.
  /// </summary>
  [ComVisible(true)]
  public enum VertAlign
  {
    /// <summary>
    /// Vertical alignment varies depending on type of data.
    /// </summary>
    Automatic = 0,

    /// <summary>
    /// Vertical alignment sets the text to the top of the cell.
    /// </summary>
    Top = 1,

    /// <summary>
    /// Vertical alignment sets the text to the bottom of the cell.
    /// </summary>
    Bottom = 2,

    /// <summary>
    /// Vertical alignment sets the text in the center of the cell.
    /// </summary>
    Center = 3,

    /// <summary>
    /// Vertical alignment spreads lines of text within the cell.
    /// </summary>
    Justify = 4,

    /// <summary>
    /// Vertical alignment spread characters evenly within the cell.
    /// </summary>
    Distributed = 5,

    /// <summary>
    /// Vertical alignment spread out justified text.
    /// </summary>
    JustifyDistributed = 6
  }

  /// <summary>
  /// Optional reading order specification. 
  /// </summary>
  [ComVisible(true)]
  public enum ReadingOrder
  {
    /// <summary>
    /// Specifies that the text reads in Context order.
    /// </summary>
    Context = 0,

    /// <summary>
    /// Specifies that the text reads in Left To Right order.
    /// </summary>
    LeftToRight = 1,

    /// <summary>
    /// Specifies that the text reads in Right To Left order.
    /// </summary>
    RightToLeft = 2
  }

  /// <summary>
  /// Specifies a property/symbol which will be used to display a number in a style.
  /// </summary>
  [ComVisible(true)]
  public enum NumberProperty
  {
    /// <summary>
    /// Format a number as a $ (or other regional) dollar value.
    /// </summary>
    Dollar,
    /// <summary>
    /// Format a number as a % value.
    /// </summary>
    Percent,
    /// <summary>
    /// Do not format a number.
    /// </summary>
    None
  }

  /// <summary>
  /// The base interface for styles to be applied to spreadsheet cells.
  /// </summary>
  [GuidAttribute("7B48BE8C-0051-4d30-8D55-1E492E2993F4")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IExcelStyle
  {
    // Alignment Options
    // -----------------
    
    /// <summary>
    /// Horizontal alignment of the cell contents.
    /// </summary>
    HorizAlign HorizAlignment { get; set; }

    /// <summary>
    /// Vertical alignment of the cell contents.
    /// </summary>
    VertAlign VertAlignment { get; set; }

    /// <summary>
    /// Specifies the reading order of the text in the cell. 
    /// </summary>
    ReadingOrder ReadingOrderProp { get; set; }

    /// <summary>
    /// Specifies that the text should wrap (if it doesn't fit) within the cell.
    /// </summary>
    bool WrapText { get; set; }

    // Font Options
    // ------------

    /// <summary>
    /// The font name used in the cell. Must be an Excel supported Font.
    /// </summary>
    string FontName { get; set; }

    /// <summary>
    /// A 2-digit hexadecimal number that represent the CharSet value of the font.  
    /// <para>
    /// Each CharSet is a font character set. 
    /// When a font is selected from the list of available fonts in Excel, 
    /// the corresponding CharSet value is set on the &lt;font&gt; element. 
    /// There is no English Language CharSet. If set, the preferred value is 00.
    /// </para>
    /// </summary>
    int CharSet { get; set; }

    /// <summary>
    /// Text size of the font. Must be a supported Excel font size.
    /// </summary>
    int FontSize { get; set; }

    /// <summary>
    /// Color of the font.
    /// </summary>
    Color FontColor { get; set; }

    /// <summary>
    /// Color of the cell background.
    /// </summary>
    Color InteriorColor { get; set; }

    /// <summary>
    /// Specifies that the cell has boarders.
    /// </summary>
    bool ShowBorder { get; set; }

    /// <summary>
    /// Specifies that the font will be in italic typeface.
    /// </summary>
    bool Italic { get; set; }

    /// <summary>
    /// Specifies that the font will be in bold typeface.
    /// </summary>
    bool Bold { get; set; }

    /// <summary>
    /// Sets the numeric format of the cell.
    /// </summary>
    void SetNumberFormat(int numberDecimals, bool dispCommas, NumberProperty numberProp);

    /// <summary>
    /// Specifies that the font will be in strike-thru format.
    /// </summary>
    bool Strikethrough { get; set; }

    /// <summary>
    /// Specifies that the font will be in underline format.
    /// </summary>
    bool Underline { get; set; }

    /// <summary>
    /// Sets the style to use default settings.
    /// </summary>
    void SetDefaultAttributes();

  }
}
