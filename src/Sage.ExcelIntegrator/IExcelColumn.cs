#region Using Directives

using System;
using System.Runtime.InteropServices;

#endregion

namespace Sage.ExcelIntegrator
{
  /// <summary>
  /// Stores information about a Excel column.
  /// </summary>
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [GuidAttribute("5D82B39D-DE52-4211-9757-92C31873B1C0")]
  [ComVisible(true)]
  public interface IExcelColumn
  {
    /// <summary>
    /// Sets the Width property to auto-fit the contents.
    /// </summary>
    bool AutoFitWidth { get; set; }

    /// <summary>
    /// The width of the column.
    /// </summary>
    int Width { get; set; }

    /// <summary>
    /// Index number of column.
    /// </summary>
    int Index { get; set; }

    /// <summary>
    /// Should this column be hidden.
    /// </summary>
    bool Hidden { get; set; }
  }
}
