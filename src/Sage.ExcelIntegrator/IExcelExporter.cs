#region Using Directives

using System.Runtime.InteropServices;

#endregion

namespace Sage.ExcelIntegrator
{
  /// <summary>
  /// Exports data to an Excel spreadsheet.
  /// </summary>
  [GuidAttribute("86F7D277-3746-4899-B92D-5A8A925CE917")]
  [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IExcelExporter
  {
    /// <summary>
    /// Creates an Excel spreadsheet file for output. 
    /// </summary>
    /// <param name="fileName">Physical file name of the Excel file that should be created.</param>
    void Create(string fileName);

    /// <summary>
    /// Adds a new worksheet and make the new worksheet the active one.
    /// </summary>
    /// <param name="name">Name of the new worksheet.</param>
    void AddWorksheet(string name);

    /// <summary>
    /// Adds a new style to the list of available styles.
    /// </summary>
    /// <param name="style">The style to add.</param>
    /// <returns>The id of the newly added style.</returns>
    int AddStyle(IExcelStyle style);

    /// <summary>
    /// Adds a column for the active worksheet.
    /// </summary>
    /// <param name="column">The column to add.</param>
    void AddColumn(IExcelColumn column);

    /// <summary>
    /// Adds a new row to the active worksheet.
    /// </summary>
    void AddRow();

    /// <summary>
    /// Adds a cell to the active worksheet at the current insertion point. 
    /// </summary>
    void AddCell(IExcelCell cell);

    /// <summary>
    /// Gets the numerical index for the given style.
    /// </summary>
    /// <param name="style">The style to search for.</param>
    /// <returns>The numerical index for the given style or a -1 if the style is not found.</returns>
    int GetStyleID(IExcelStyle style);

    /// <summary>
    /// A count of the number of styles.
    /// </summary>
    int StyleCount { get; }

    /// <summary>
    /// Closes the output XML saves the file.
    /// </summary>
    void Close();

    /// <summary>
    /// Converts the saved XML file to XLS format.
    /// </summary>
    void ConvertToXLS(bool deleteXMLFile);
  }
}
