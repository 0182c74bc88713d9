// Stand-in for NetOffice.ExcelApi and Excel: the application and its workbooks, held in memory.
// Saved and exported files are plain text (one line a sheet, then one line a cell), not Excel or PDF files.
using NetOffice.ExcelApi.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// The application: its workbooks and display settings
    /// </summary>
    public class Application : IDisposable
    {
        /// <summary> What the last Copy() put on the clipboard: a snapshot Range of cells, or a Shape </summary>
        internal static object Clipboard;
        /// <summary> The workbook last added, opened or used </summary>
        internal Workbook lastUsed;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public bool Visible { get; set; }
        public XlWindowState WindowState { get; set; }
        public Workbooks Workbooks { get; }
        public object ActiveSheet => lastUsed?.active;

        public void Quit()
        {
            Workbooks.items.Clear();
            lastUsed = null;
        }

        public void Dispose()
        {
            Quit();
        }
    }

    /// <summary>
    /// The open workbooks of an application
    /// </summary>
    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> items = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public Workbook Add()
        {
            Workbook workbook = new Workbook(application);
            workbook.Worksheets.Add();
            return Opened(workbook);
        }

        /// <summary>
        /// Reads back a file that Workbook.SaveAs wrote
        /// </summary>
        public Workbook Open(string path)
        {
            Workbook workbook = new Workbook(application);
            Worksheet sheet = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts[0] == "sheet")
                {
                    sheet = new Worksheet(workbook, parts[2]);
                    sheet.visible = (XlSheetVisibility)Enum.Parse(typeof(XlSheetVisibility), parts[1]);
                    workbook.Worksheets.items.Add(sheet);
                }
                else
                {
                    sheet.Range(parts[0]).Value = parts[1];
                }
            }
            workbook.active = workbook.Worksheets.items.First();
            return Opened(workbook);
        }

        private Workbook Opened(Workbook workbook)
        {
            items.Add(workbook);
            application.lastUsed = workbook;
            return workbook;
        }
    }

    /// <summary>
    /// A workbook: its sheets and the active one
    /// </summary>
    public class Workbook
    {
        internal readonly Application application;
        internal Worksheet active;

        internal Workbook(Application application)
        {
            this.application = application;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; }

        public void SaveAs(string path)
        {
            File.WriteAllText(path, string.Concat(Worksheets.items.Select(sheet => sheet.Text())));
        }

        /// <summary>
        /// Writes the visible sheets as SaveAs does; no PDF is rendered
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType type, string path, XlFixedFormatQuality quality)
        {
            File.WriteAllText(path, string.Concat(VisibleSheets().Select(sheet => sheet.Text())));
        }

        /// <summary>
        /// Prints the visible sheets' cells to standard output
        /// </summary>
        public void PrintPreview()
        {
            foreach (Worksheet sheet in VisibleSheets())
            {
                Console.Write(sheet.Text());
            }
        }

        private IEnumerable<Worksheet> VisibleSheets()
        {
            return Worksheets.items.Where(sheet => sheet.Visible == XlSheetVisibility.xlSheetVisible);
        }
    }

    /// <summary>
    /// The sheets of a workbook, indexed from 1
    /// </summary>
    public class Sheets
    {
        private readonly Workbook workbook;
        internal readonly List<Worksheet> items = new List<Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => items.Count;

        public Worksheet this[int index] => items[index - 1];

        /// <summary>
        /// Inserts a new empty sheet "SheetN" before the active sheet and makes it active
        /// </summary>
        public Worksheet Add()
        {
            int number = 1;
            while (items.Any(sheet => sheet.Name == "Sheet" + number)) { number++; }
            return Insert(new Worksheet(workbook, "Sheet" + number), workbook.active);
        }

        internal Worksheet Insert(Worksheet sheet, Worksheet before)
        {
            items.Insert(before == null ? items.Count : items.IndexOf(before), sheet);
            sheet.Select();
            return sheet;
        }
    }
}

namespace NetOffice.ExcelApi.GlobalHelperModules
{
    public static class GlobalModule
    {
        /// <summary> The range last selected or the shape last pasted </summary>
        public static object Selection { get; internal set; }
    }
}
