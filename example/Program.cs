/*
 * Reads a column, a row and values from the command line and writes the values across one row of a
 * new worksheet through IxraDex. It prints the block's address and what is read back, then saves
 * example.xlsx in the current directory; an IxraDexException is printed instead of thrown.
 */
using System;
using System.IO;
using System.Linq;

namespace IxraDex.Example
{
    /// <summary>
    /// Writes values into a new worksheet through the library: Example.exe column row value...
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Example.exe <column> <row> <value>...");
                return;
            }

            object[] values = args.Skip(2).ToArray<object>();
            // The width is the value count and the height is 1, so "2 3 a b c" spans columns 2 to
            // 4 of row 3.
            ExcelIndexData address = new ExcelIndexData(int.Parse(args[0]), int.Parse(args[1]), values.Length, 1);
            Console.WriteLine(address.CreateRangeAllValue());
            try
            {
                IxraDex excel = new IxraDex();
                NetOffice.ExcelApi.Worksheet worksheet = excel.AddWorksheet();
                excel.SetCellValue(worksheet, address, values);
                Console.WriteLine(excel.GetCellValue(worksheet, address.CreateRangeAllValue()));
                excel.SaveExcel(Path.Combine(Environment.CurrentDirectory, "example.xlsx"));
            }
            catch (IxraDexException ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
