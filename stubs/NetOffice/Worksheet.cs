// Stand-in for NetOffice.ExcelApi and Excel: a worksheet held in memory, with its cells, formats, shapes and page breaks.
using NetOffice.ExcelApi.Enums;
using NetOffice.ExcelApi.GlobalHelperModules;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// A worksheet: the cells that hold a value, the formats set on ranges, merges, sizes and shapes
    /// </summary>
    public class Worksheet
    {
        internal readonly Workbook workbook;
        private string name;
        internal XlSheetVisibility visible = XlSheetVisibility.xlSheetVisible;
        internal readonly Dictionary<(int Row, int Column), object> cells = new Dictionary<(int Row, int Column), object>();
        /// <summary> Formats keyed by the range's address and the part, such as "$A$1 Font.Color" </summary>
        internal readonly Dictionary<string, object> formats = new Dictionary<string, object>();
        internal readonly List<Range> merges = new List<Range>();
        internal readonly Dictionary<int, double> columnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();
        internal Range selection;

        internal Worksheet(Workbook workbook, string name)
        {
            this.workbook = workbook;
            this.name = name;
            selection = new Range(this, 1, 1, 1, 1);
        }

        public Shapes Shapes { get; } = new Shapes();
        public HPageBreaks HPageBreaks { get; } = new HPageBreaks();
        public VPageBreaks VPageBreaks { get; } = new VPageBreaks();
        public Hyperlinks Hyperlinks { get; } = new Hyperlinks();

        /// <summary> Every row of the sheet; Rows["3:4"] is rows 3 to 4 </summary>
        public Range Rows => new Range(this, 1, 1, ExcelApi.Range.MaxRows, ExcelApi.Range.MaxColumns, 'r');

        public string Name
        {
            get => name;
            set
            {
                if (workbook.Worksheets.items.Any(sheet => sheet != this && sheet.name == value))
                { throw new ArgumentException("The sheet name is already used: " + value); }
                name = value;
            }
        }

        public XlSheetVisibility Visible
        {
            get => visible;
            set
            {
                if (value != XlSheetVisibility.xlSheetVisible && !workbook.Worksheets.items.Any(sheet => sheet != this && sheet.visible == XlSheetVisibility.xlSheetVisible))
                { throw new InvalidOperationException("The last visible sheet cannot be hidden"); }
                visible = value;
            }
        }

        public void Select()
        {
            workbook.active = this;
            workbook.application.lastUsed = workbook;
        }

        public void Delete()
        {
            List<Worksheet> sheets = workbook.Worksheets.items;
            if (sheets.Count == 1) { throw new InvalidOperationException("The last sheet cannot be deleted"); }
            sheets.Remove(this);
            if (workbook.active == this) { workbook.active = sheets[0]; }
        }

        /// <summary>
        /// Inserts a copy of the cells and shapes before the given sheet, named "Name (2)", and makes it active
        /// </summary>
        public void Copy(object before)
        {
            string copyName = name + " (2)";
            for (int number = 3; workbook.Worksheets.items.Any(sheet => sheet.name == copyName); number++) { copyName = $"{name} ({number})"; }
            Worksheet copy = new Worksheet(workbook, copyName);
            foreach (var cell in cells) { copy.cells.Add(cell.Key, cell.Value); }
            foreach (Shape shape in Shapes.items) { copy.Shapes.Paste(shape, shape.Left, shape.Top); }
            workbook.Worksheets.Insert(copy, (Worksheet)before);
        }

        /// <summary>
        /// The range at an address such as "A1", "B2:C3" or "$A$1:$C$4"
        /// </summary>
        public Range Range(string address)
        {
            Match match = Regex.Match(address.ToUpperInvariant(), @"^\$?([A-Z]{1,3})\$?([1-9]\d*)(?::\$?([A-Z]{1,3})\$?([1-9]\d*))?$");
            if (!match.Success) { throw new ArgumentException("The address cannot be read: " + address); }
            int column = ExcelApi.Range.ColumnNumber(match.Groups[1].Value);
            int row = int.Parse(match.Groups[2].Value);
            int lastColumn = match.Groups[3].Success ? ExcelApi.Range.ColumnNumber(match.Groups[3].Value) : column;
            int lastRow = match.Groups[4].Success ? int.Parse(match.Groups[4].Value) : row;
            return new Range(this, Math.Min(row, lastRow), Math.Min(column, lastColumn), Math.Max(row, lastRow), Math.Max(column, lastColumn));
        }

        /// <summary>
        /// Pastes the clipboard: cells at the top-left of the selection, or a shape as a new shape that becomes the selection
        /// </summary>
        public void Paste()
        {
            if (Application.Clipboard is Shape shape)
            {
                GlobalModule.Selection = Shapes.Paste(shape, (float)selection.Left, (float)selection.Top);
            }
            else if (Application.Clipboard is Range copied)
            {
                Range target = new Range(this, selection.Row, selection.Column, selection.Row + copied.lastRow - copied.Row, selection.Column + copied.lastColumn - copied.Column);
                foreach (var key in cells.Keys.Where(key => target.Contains(key.Row, key.Column)).ToList()) { cells.Remove(key); }
                foreach (var cell in copied.sheet.cells)
                {
                    cells[(cell.Key.Row - copied.Row + target.Row, cell.Key.Column - copied.Column + target.Column)] = cell.Value;
                }
            }
        }

        public void ResetAllPageBreaks()
        {
            HPageBreaks.rows.Clear();
            VPageBreaks.columns.Clear();
        }

        /// <summary>
        /// Writes the sheet as SaveAs does; no PDF is rendered
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType type, string path, XlFixedFormatQuality quality)
        {
            File.WriteAllText(path, Text());
        }

        /// <summary>
        /// The sheet as text: a line "sheet, visibility, name", then a line "address, value" for each cell that holds a value
        /// </summary>
        internal string Text()
        {
            StringBuilder text = new StringBuilder($"sheet\t{visible}\t{name}\n");
            foreach (var cell in cells.OrderBy(cell => cell.Key.Row).ThenBy(cell => cell.Key.Column))
            {
                text.Append($"{ExcelApi.Range.CellAddress(cell.Key.Row, cell.Key.Column)}\t{cell.Value}\n");
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// The rows above which pages break
    /// </summary>
    public class HPageBreaks
    {
        internal readonly List<int> rows = new List<int>();

        public void Add(Range before)
        {
            rows.Add(before.Row);
        }
    }

    /// <summary>
    /// The columns left of which pages break
    /// </summary>
    public class VPageBreaks
    {
        internal readonly List<int> columns = new List<int>();

        public void Add(Range before)
        {
            columns.Add(before.Column);
        }
    }

    /// <summary>
    /// The links of a sheet, each with its anchor
    /// </summary>
    public class Hyperlinks
    {
        internal readonly List<KeyValuePair<object, string>> links = new List<KeyValuePair<object, string>>();

        public void Add(object anchor, string address)
        {
            links.Add(new KeyValuePair<object, string>(anchor, address));
        }
    }
}
