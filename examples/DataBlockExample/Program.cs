/*
 * Sets each field of a DbqCrystalData, prints each one back through its properties and indexer,
 * and leaves disposal to the using block once the last value is printed.
 */
using System;
using Sage.Data;

namespace DataBlockExample
{
    /// <summary>
    /// Fills a native data block, reads every value back and disposes it.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (DbqCrystalData data = new DbqCrystalData())
            {
                data.DataFolder = args.Length > 0 ? args[0] : @"C:\Company\Sample";
                // DescriptionModeEnum names no members, so the mode is set by a cast and printed
                // back as an int.
                data.DescriptionMode = (DescriptionModeEnum)2;
                data.AddRecordSecurityDisable("Payroll");
                data.AddRecordSecurityDisable("Job Cost");
                data.KeepFilesOpen = true;

                Console.WriteLine("DataFolder: " + data.DataFolder);
                Console.WriteLine("DescriptionMode: " + (int)data.DescriptionMode);
                // The indexer reads the disables by position, up to NumRecordSecurityDisables.
                for (int i = 0; i < data.NumRecordSecurityDisables; i++)
                {
                    Console.WriteLine("RecordSecurityDisables[" + i + "]: " + data[i]);
                }
                Console.WriteLine("KeepFilesOpen: " + data.KeepFilesOpen);
            }
        }
    }
}
