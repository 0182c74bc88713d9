/*
 * Describes a rectangular block of cells by its top-left column and row plus column and row
 * counts. It keeps its starting corner, so a caller can step the block across or down in
 * block-sized jumps and then return to the start. Const.NULL_INT_VALUE (-1) marks every field of
 * an unset block, and range text comes from IxraDex.CreateRangeValue.
 */
namespace IxraDex
{
    /// <summary>
    /// 常數以外,也可以放全域變數
    /// </summary>
    public class Const
    {
        /// <summary> Null整數值 </summary>
        public static int NULL_INT_VALUE = -1;
        public Const()
        {
        }
    }

    /// <summary>
    /// Excel 索引資料
    /// </summary>
    [System.Serializable]
    public class ExcelIndexData
    {
        /// <summary> 預設欄索引 </summary>
        public int defaultColumnIndex;
        /// <summary> 預設列索引 </summary>
        public int defaultRowIndex;
        /// <summary> 欄索引 </summary>
        public int columnIndex;
        /// <summary> 列索引 </summary>
        public int rowIndex;
        /// <summary> 欄計數 </summary>
        public int columnCount;
        /// <summary> 列計數 </summary>
        public int rowCount;

        /// <summary>
        /// 構造函數
        /// </summary>
        /// <param name="_columnIndex">欄索引</param>
        /// <param name="_rowIndex">列索引</param>
        /// <param name="_columnCount">欄計數</param>
        /// <param name="_rowCount">列計數</param>
        public ExcelIndexData(int _columnIndex, int _rowIndex, int _columnCount, int _rowCount)
        {
            defaultColumnIndex = _columnIndex;
            defaultRowIndex = _rowIndex;
            columnIndex = _columnIndex;
            rowIndex = _rowIndex;
            columnCount = _columnCount;
            rowCount = _rowCount;
        }
        /// <summary>
        /// 構造函數
        /// </summary>
        /// <param name="_excelIndexData">Excel索引數據</param>
        public ExcelIndexData(ExcelIndexData _excelIndexData)
        {
            // The copy's default corner is the source's current position, not the source's
            // default, so ResetDefaultIndex on the copy returns to where the source stood.
            defaultColumnIndex = _excelIndexData.columnIndex;
            defaultRowIndex = _excelIndexData.rowIndex;
            columnIndex = _excelIndexData.columnIndex;
            rowIndex = _excelIndexData.rowIndex;
            columnCount = _excelIndexData.columnCount;
            rowCount = _excelIndexData.rowCount;
        }
        /// <summary>
        /// 構造函數
        /// </summary>
        public ExcelIndexData()
        {
            defaultColumnIndex = Const.NULL_INT_VALUE;
            defaultRowIndex = Const.NULL_INT_VALUE;
            columnIndex = Const.NULL_INT_VALUE;
            rowIndex = Const.NULL_INT_VALUE;
            columnCount = Const.NULL_INT_VALUE;
            rowCount = Const.NULL_INT_VALUE;
        }
        public string CreateRangeValue()
        {
            return IxraDex.CreateRangeValue(columnIndex, rowIndex);
        }
        public string CreateRangeAllValue()
        {
            // The far corner is index + count - 1 on each axis, so column 2, row 3 with counts 3
            // and 1 ends at column 4, row 3.
            return CreateRangeValue() + ":" + IxraDex.CreateRangeValue(columnIndex + columnCount - 1, rowIndex + rowCount - 1);
        }
        public bool CheckCellNull()
        {
            // True only when all six fields still hold -1, as after the parameterless constructor;
            // a block with only some fields set is not null.
            if
            (
                defaultColumnIndex == Const.NULL_INT_VALUE &&
                defaultRowIndex == Const.NULL_INT_VALUE &&
                columnIndex == Const.NULL_INT_VALUE &&
                rowIndex == Const.NULL_INT_VALUE &&
                columnCount == Const.NULL_INT_VALUE &&
                rowCount == Const.NULL_INT_VALUE
            )
            {
                return true;
            }
            return false;
        }
        public void NextColumn()
        {
            // Moves by the block's width, so a 3-column block at column 2 next starts at column 5,
            // beside the previous block; the default corner stays put.
            columnIndex += columnCount;
        }
        public void NextRow()
        {
            rowIndex += rowCount;
        }
        public void ResetDefaultIndex()
        {
            columnIndex = defaultColumnIndex;
            rowIndex = defaultRowIndex;
        }
        /// <summary>
        /// Resets each block passed in, not this instance; a call with no arguments does nothing.
        /// </summary>
        public void ResetDefaultIndex(params ExcelIndexData[] allIndexData)
        {
            foreach (ExcelIndexData indexData in allIndexData)
            {
                indexData.ResetDefaultIndex();
            }
        }
    }
}
