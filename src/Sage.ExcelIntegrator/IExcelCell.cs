#region Using Directives

using System.Runtime.InteropServices;

#endregion

namespace Sage.ExcelIntegrator
{
  /// <summary>
  /// Stores information about a Excel cell.
  /// </summary>
  [GuidAttribute("1A9F4D8E-A03D-488f-B699-144821612B21")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IExcelCell
  {
    /// <summary>
    /// Corresponds to the cell style index defined within the excel file.
    /// </summary>
    int StyleIndex {get; set;}

    /// <summary>
    /// The type of the underlying data held in the excel spreadsheet.
    /// </summary>
    CellDataType DataType {get; set;}

    /// <summary>
    /// The value of the excel cell. Appears in the formula bar when selected.
    /// </summary>
    string CellValue { get; set; }

    /// <summary>
    /// Sets the cell to use default settings.
    /// </summary>
    void SetDefaultAttributes();

    /// <summary>
    /// The formula contained within the cell.
    /// </summary>
    string Formula { get; set; }
  }
}
