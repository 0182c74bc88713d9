// Stand-in for NetOffice.ExcelApi and Excel: the shapes of a sheet, held in memory; charts keep their data range and title, nothing is drawn.
using NetOffice.ExcelApi.Enums;
using NetOffice.OfficeApi.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// The shapes of a sheet
    /// </summary>
    public class Shapes
    {
        internal readonly List<Shape> items = new List<Shape>();
        private int number;

        public int Count => items.Count;

        /// <summary> The shapes of that name; an unknown name throws </summary>
        public ShapeRange Range(string name)
        {
            List<Shape> found = items.Where(shape => shape.Name == name).ToList();
            if (found.Count == 0) { throw new ArgumentException("No shape has the name " + name); }
            return new ShapeRange(found);
        }

        public Shape AddShape(MsoAutoShapeType type, float left, float top, float width, float height)
        {
            return Add(new Shape(), type.ToString().Replace("msoShape", "") + " " + ++number, left, top, width, height);
        }

        public Shape AddPicture(string fileName, MsoTriState linkToFile, MsoTriState saveWithDocument, float left, float top, float width, float height)
        {
            return Add(new Picture(), "Picture " + ++number, left, top, width, height);
        }

        public Shape AddChart2(int style, XlChartType type, float left, float top, float width, float height)
        {
            return Add(new Shape(), "Chart " + ++number, left, top, width, height);
        }

        /// <summary> A new shape of the same name, size and kind at the given place </summary>
        internal Shape Paste(Shape shape, float left, float top)
        {
            return Add((Shape)Activator.CreateInstance(shape.GetType()), shape.Name, left, top, shape.Width, shape.Height);
        }

        private Shape Add(Shape shape, string name, float left, float top, float width, float height)
        {
            shape.Name = name;
            shape.Left = left;
            shape.Top = top;
            shape.Width = width;
            shape.Height = height;
            items.Add(shape);
            return shape;
        }
    }

    /// <summary>
    /// Shapes found by name, indexed from 1
    /// </summary>
    public class ShapeRange
    {
        private readonly List<Shape> shapes;

        internal ShapeRange(List<Shape> shapes)
        {
            this.shapes = shapes;
        }

        public Shape this[int index] => shapes[index - 1];
    }

    /// <summary>
    /// A shape: its place, size, fill, outline and chart
    /// </summary>
    public class Shape
    {
        public string Name { get; internal set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public XlPlacement Placement { get; set; }
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public Chart Chart { get; } = new Chart();

        public void Copy()
        {
            Application.Clipboard = this;
        }
    }

    /// <summary> A picture, as shape and as the selection after a paste </summary>
    public class Picture : Shape { }

    /// <summary> A text box, as shape and as the selection after a paste </summary>
    public class TextBox : Shape { }

    /// <summary> A group of shapes, as shape and as the selection after a paste </summary>
    public class GroupObject : Shape { }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
        public ColorFormat ForeColor { get; } = new ColorFormat();
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }

    /// <summary>
    /// A chart: its data range and title
    /// </summary>
    public class Chart
    {
        internal Range source;

        public Chart()
        {
            ChartTitle = new ChartTitle(this);
        }

        public ChartTitle ChartTitle { get; internal set; }

        public void SetSourceData(Range source)
        {
            this.source = source;
        }
    }

    public class ChartTitle
    {
        private readonly Chart chart;

        internal ChartTitle(Chart chart)
        {
            this.chart = chart;
        }

        public string Text { get; set; }

        public void Delete()
        {
            chart.ChartTitle = null;
        }
    }
}
