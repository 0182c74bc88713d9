// Stand-in for NetOffice's enums: a plain in-memory replacement for NetOffice and Excel, holding only the members that src/ names.
namespace NetOffice.ExcelApi.Enums
{
    public enum XlWindowState { xlMaximized }
    public enum XlFixedFormatType { xlTypePDF }
    public enum XlFixedFormatQuality { xlQualityStandard }
    public enum XlLineStyle { xlContinuous }
    public enum XlBorderWeight { xlThin }
    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight, xlInsideVertical, xlInsideHorizontal }
    public enum XlPlacement { xlMoveAndSize }
    public enum XlChartType { xlColumnClustered, xlPie, xlLine }
    public enum XlSheetVisibility { xlSheetVisible, xlSheetHidden }
}

namespace NetOffice.OfficeApi.Enums
{
    public enum MsoTriState { msoFalse, msoTrue }
    public enum MsoAutoShapeType { msoShapeRectangle, msoShapeOval }
}
