// Stand-in for NetOffice.ExcelApi and Excel: a range is a view on its sheet's cells, formats, merges and sizes.
using NetOffice.ExcelApi.Enums;
using NetOffice.ExcelApi.GlobalHelperModules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// A block of cells of a sheet, from its top-left Row and Column to lastRow and lastColumn
    /// </summary>
    public class Range
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        private const double DefaultColumnWidth = 8.43;
        private const double DefaultRowHeight = 15;
        internal readonly Worksheet sheet;
        internal readonly int lastRow;
        internal readonly int lastColumn;
        /// <summary> What Count counts: 'r' rows, 'c' columns, else cells </summary>
        private readonly char countBy;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, char countBy = ' ')
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
            this.countBy = countBy;
        }

        public int Row { get; }
        public int Column { get; }
        public int Count => countBy == 'r' ? lastRow - Row + 1 : countBy == 'c' ? lastColumn - Column + 1 : (lastRow - Row + 1) * (lastColumn - Column + 1);
        public Range Rows => new Range(sheet, Row, Column, lastRow, lastColumn, 'r');
        public Range Columns => new Range(sheet, Row, Column, lastRow, lastColumn, 'c');
        public string Address => CellAddress(Row, Column) + (Row == lastRow && Column == lastColumn ? "" : ":" + CellAddress(lastRow, lastColumn));

        /// <summary> The cell at that offset from the top-left, from 1 </summary>
        public Range this[int row, int column] => new Range(sheet, Row + row - 1, Column + column - 1, Row + row - 1, Column + column - 1);

        /// <summary> Whole rows of the sheet, such as "3:4" or "3" </summary>
        public Range this[string rows]
        {
            get
            {
                string[] parts = rows.Split(':');
                return new Range(sheet, int.Parse(parts[0]), 1, int.Parse(parts[parts.Length - 1]), MaxColumns);
            }
        }

        /// <summary>
        /// One cell gives its value or null, several an array row by row. An array is laid over the cells row by row
        /// (a one-item array fills every cell); anything else fills every cell. Null and "" empty the cell.
        /// </summary>
        public object Value
        {
            get
            {
                if (Row == lastRow && Column == lastColumn) { return Cell(Row, Column); }
                object[,] values = new object[lastRow - Row + 1, lastColumn - Column + 1];
                for (int row = Row; row <= lastRow; row++)
                {
                    for (int column = Column; column <= lastColumn; column++) { values[row - Row, column - Column] = Cell(row, column); }
                }
                return values;
            }
            set
            {
                object[] items = value is Array array ? array.Cast<object>().ToArray() : new[] { value };
                int index = 0;
                for (int row = Row; row <= lastRow; row++)
                {
                    for (int column = Column; column <= lastColumn && index < items.Length; column++)
                    {
                        object item = items.Length == 1 ? items[0] : items[index++];
                        if (item == null || item as string == "") { sheet.cells.Remove((row, column)); }
                        else { sheet.cells[(row, column)] = item; }
                    }
                }
            }
        }

        public Range MergeArea => sheet.merges.LastOrDefault(merge => merge.Contains(Row, Column)) ?? this;

        public double ColumnWidth
        {
            set { for (int column = Column; column <= lastColumn; column++) { sheet.columnWidths[column] = value; } }
        }

        public double RowHeight
        {
            set { for (int row = Row; row <= lastRow; row++) { sheet.rowHeights[row] = value; } }
        }

        /// <summary> The sum of the widths of the columns before the range </summary>
        public double Left => Enumerable.Range(1, Column - 1).Sum(Width);
        /// <summary> The sum of the heights of the rows above the range </summary>
        public double Top => Enumerable.Range(1, Row - 1).Sum(Height);

        public object NumberFormat
        {
            get => GetFormat("NumberFormat");
            set => SetFormat("NumberFormat", value);
        }

        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        public Borders Borders => new Borders(this);

        public void Merge()
        {
            sheet.merges.Add(this);
        }

        /// <summary>
        /// Puts a snapshot of the cells on the clipboard
        /// </summary>
        public void Copy()
        {
            Worksheet snapshot = new Worksheet(null, null);
            foreach (var cell in sheet.cells.Where(cell => Contains(cell.Key.Row, cell.Key.Column))) { snapshot.cells.Add(cell.Key, cell.Value); }
            Application.Clipboard = new Range(snapshot, Row, Column, lastRow, lastColumn);
        }

        public void Select()
        {
            sheet.selection = this;
            GlobalModule.Selection = this;
        }

        internal bool Contains(int row, int column)
        {
            return row >= Row && row <= lastRow && column >= Column && column <= lastColumn;
        }

        internal object GetFormat(string part)
        {
            return sheet.formats.TryGetValue(Address + " " + part, out object value) ? value : null;
        }

        internal void SetFormat(string part, object value)
        {
            sheet.formats[Address + " " + part] = value;
        }

        private object Cell(int row, int column)
        {
            return sheet.cells.TryGetValue((row, column), out object value) ? value : null;
        }

        private double Width(int column)
        {
            return sheet.columnWidths.TryGetValue(column, out double width) ? width : DefaultColumnWidth;
        }

        private double Height(int row)
        {
            return sheet.rowHeights.TryGetValue(row, out double height) ? height : DefaultRowHeight;
        }

        /// <summary> "$A$1" for row 1, column 1 </summary>
        internal static string CellAddress(int row, int column)
        {
            string letters = "";
            for (; column > 0; column = (column - 1) / 26) { letters = (char)('A' + (column - 1) % 26) + letters; }
            return $"${letters}${row}";
        }

        /// <summary> 1 for "A", 27 for "AA" </summary>
        internal static int ColumnNumber(string letters)
        {
            return letters.Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);
        }
    }

    /// <summary>
    /// The font of a range, kept on its sheet
    /// </summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public object Color
        {
            get => range.GetFormat("Font.Color");
            set => range.SetFormat("Font.Color", value);
        }
    }

    /// <summary>
    /// The fill of a range's cells, kept on its sheet
    /// </summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public object Color
        {
            get => range.GetFormat("Interior.Color");
            set => range.SetFormat("Interior.Color", value);
        }
    }

    /// <summary>
    /// The borders of a range, by edge
    /// </summary>
    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex index] => new Border(range, index);
    }

    /// <summary>
    /// One border of a range, kept on its sheet
    /// </summary>
    public class Border
    {
        private readonly Range range;
        private readonly XlBordersIndex index;

        internal Border(Range range, XlBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        public object LineStyle
        {
            get => range.GetFormat(index + ".LineStyle");
            set => range.SetFormat(index + ".LineStyle", value);
        }

        public object Weight
        {
            get => range.GetFormat(index + ".Weight");
            set => range.SetFormat(index + ".Weight", value);
        }
    }
}
