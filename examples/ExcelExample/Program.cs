/*
 * Walks an IExcelExporter through the report sequence: create, style, worksheet, column, row,
 * cell, close and convert. Each step runs through Call, which prints its result or its exception
 * message, so a failure is reported and the later steps still run. Main returns 0 either way.
 */
using System;
using System.Drawing;
using System.IO;
using Sage.ExcelIntegrator;

namespace ExcelExample
{
    /// <summary>
    /// Makes the calls a report program makes on the exporter, in order, and prints what each
    /// one gives back. Where Excel is missing, Create says so and every later call is refused.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The name is given without an extension, and the Close and ConvertToXLS messages add
            // ".xml" and ".xls" to it.
            string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ExcelExample");
            IExcelExporter exporter = new ExcelExporter();

            Call("Create(" + file + ")", () => { exporter.Create(file); return null; });

            ExcelStyle money = new ExcelStyle();
            money.Bold = true;
            money.FontColor = Color.Navy;
            money.SetNumberFormat(2, true, NumberProperty.Dollar);
            // AddStyle is the one call whose own return value is printed.
            Call("AddStyle", () => exporter.AddStyle(money));
            Call("AddWorksheet(Totals)", () => { exporter.AddWorksheet("Totals"); return null; });
            Call("AddColumn", () => { exporter.AddColumn(new ExcelColumn(false, 90, 1, false)); return null; });
            Call("AddRow", () => { exporter.AddRow(); return null; });

            ExcelCell cell = new ExcelCell();
            cell.StyleIndex = 1;
            cell.DataType = CellDataType.Number;
            cell.CellValue = "1234.5";
            Call("AddCell(1234.5)", () => { exporter.AddCell(cell); return null; });
            Call("Close", () => { exporter.Close(); return file + ".xml written"; });
            // With true, the ".xml" file is deleted, but only after the ".xls" is saved.
            Call("ConvertToXLS", () => { exporter.ConvertToXLS(true); return file + ".xls written"; });
            return 0;
        }

        private static void Call(string name, Func<object> call)
        {
            try
            {
                // A step with no result returns null, which prints as "done".
                Console.WriteLine(name + ": " + (call() ?? "done"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(name + " failed: " + ex.Message);
            }
        }
    }
}
