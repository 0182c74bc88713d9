/*
 * Drives one Excel session through NetOffice: open or create a workbook, write and format cells by
 * A1 address, draw borders, shapes, pictures and charts, copy rows, sheets and shapes, set page
 * breaks, and save as Excel or PDF. The class inherits from the Excel Application itself, so
 * constructing it starts the session; the constructor then turns off alerts, screen updating and
 * visibility, and StartDraw restores the last two. A single workbook field is set by OpenWorkbook
 * or AddWorkbook, or lazily by AddWorksheet and GetWorksheet, and Preview, SaveExcel and SavePDF
 * act on it. Most cell helpers resolve addresses through GetCell. Copy operations go through the
 * Windows clipboard with Select before Paste, and shape copies use retry and wait loops. A static
 * extension class supplies null-tolerant conversions and a serialization-based deep copy.
 */
using NetOffice.ExcelApi.Enums;
using NetOffice.ExcelApi.GlobalHelperModules;
using NetOffice.OfficeApi.Enums;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = NetOffice.ExcelApi;
using VisualBasic = Microsoft.VisualBasic;

namespace IxraDex
{
    /// <summary>
    /// Because it derives from the NetOffice Application, one instance is one Excel session, and
    /// every member below acts on that session. After Preview the session has been quit and this
    /// object disposed.
    /// </summary>
    public class IxraDex : NetOffice.ExcelApi.Application
    {
        //内部変数
        public Excel.Workbook workbook = null;
        /// <summary>
        /// Milliseconds CopyShape waits right before each paste attempt, after the clipboard check;
        /// a value of zero or less skips that wait.
        /// </summary>
        private int WaitCopyShapeSleep = 100;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public IxraDex()
        {
            // The calling assembly's full name must contain "IxraDex", or construction fails
            // before the application is configured.
            if (!Assembly.GetCallingAssembly().FullName.Contains("IxraDex"))
            { 
                throw new IxraDexException("このDLLは評価用のため、利用できません。"); 
            }

            // Next, the library's own assembly name must contain a fixed text. Each failed check
            // throws an IxraDexException, so the alert and drawing settings below are never
            // applied.
            if (!typeof(IxraDex).Assembly.ToString().Contains("IxraDex"))
            { 
                throw new IxraDexException("このDLLは改ざんされています。利用できません。"); 
            }

            if (!((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright.Contains("Brarovex-Software"))
            { 
                throw new IxraDexException("このDLLは改ざんされています。利用できません。"); 
            }

            if (!((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute))).Company.Contains("Brarovex-Software"))
            { 
                throw new IxraDexException("このDLLは改ざんされています。利用できません。"); 
            }

            ///アラートを非表示にする
            DisplayAlerts = false;

            // With alerts off, later SaveAs overwrites, merges and sheet deletions go ahead
            // without prompts. StopDraw then hides Excel and stops repainting, so edits run unseen
            // until StartDraw or Preview.
            StopDraw();
        }

        #region 描画に関わる処理

        /// <summary>
        /// 画面の更新と表示をしたりしなかったりします
        /// </summary>
        /// <param name="show">T:表示する F:表示しない</param>
        private void ChangeDraw(bool show)
        {
            // Both flags always move together: hiding also stops repainting, and showing also
            // makes the Excel window visible.
            ScreenUpdating = show;
            Visible = show;
        }

        /// <summary>
        /// エクセルの編集途中の描画を抑止する
        /// </summary>
        public void StopDraw()
        {
            ///実行途中の描写を止める
            ChangeDraw(false);
        }

        /// <summary>
        /// エクセルの編集途中の描画を再開する
        /// </summary>
        public void StartDraw()
        {
            //実行途中の描写を再開する
            ChangeDraw(true);
        }
        #endregion

        /// <summary>
        /// エクセルファイルを印刷プレビュー表示する
        /// </summary>
        public void Preview()
        {
            // The window is shown and maximized first because the preview appears in Excel's own
            // window. workbook must already be set by OpenWorkbook, AddWorkbook or a sheet helper.
            Visible = true;
            WindowState = NetOffice.ExcelApi.Enums.XlWindowState.xlMaximized;
            workbook.PrintPreview();
            // After the preview the session is quit and this object is disposed, with any error
            // ignored, so this instance is not usable afterwards.
            try
            {
                Quit();
                Dispose();
            }
            catch { }
        }

        /// <summary>
        /// エクセルファイルに保存する
        /// </summary>
        /// <param name="saveFilePath">保存先のファイルパス</param>
        public void SaveExcel(string saveFilePath)
        {
            // Screen updating is turned back on before saving, while Visible stays as it was.
            // Because alerts are off, an existing file at saveFilePath is overwritten without a
            // prompt.
            ScreenUpdating = true;
            workbook.SaveAs(saveFilePath);
        }

        /// <summary>
        /// PDFファイルに保存する
        /// </summary>
        /// <param name="saveFilePath">保存先のファイルパス</param>
        public void SavePDF(string saveFilePath)
        {
            // Exports every sheet of the current workbook into one PDF at standard quality; the
            // overload below exports only the given sheet.
            workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, saveFilePath, XlFixedFormatQuality.xlQualityStandard);
        }

        /// <summary>
        /// PDFファイルに保存する
        /// </summary>
        /// <param name="saveFilePath">保存先のファイルパス</param>
        public void SavePDF(NetOffice.ExcelApi.Worksheet worksheet, string saveFilePath)
        {
            worksheet.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, saveFilePath, XlFixedFormatQuality.xlQualityStandard);
        }

        #region セルに関わる処理

        /// <summary>
        /// 列名を列Indexから取得する
        /// </summary>
        /// <param name="index">列Index</param>
        public static string GetColumnName(int index)
        {
            // Turns a zero-based column index into letters, building from the rightmost letter.
            // Each pass takes index mod 26 as A..Z, then divides and subtracts one, because letter
            // columns have no zero digit. For 27: 27 % 26 = 1 gives B, and index becomes 27 / 26 -
            // 1 = 0; then 0 gives A and index becomes -1, so the result is AB. Index 25 gives Z
            // and 26 gives AA.
            string columnName = "";
            while (true)
            {
                //列名を計算
                columnName = Convert.ToChar(index % 26 + 65).ToString() + columnName;
                index = index / 26 - 1;
                if (index == -1) { break; }
            }
            return columnName;
        }

        /// <summary>
        /// Excelの列名称をインデックスに変換する
        /// </summary>
        /// <param name="columnName">Excelの列名(A,B,S,Z,AA,AE,...)</param>
        public int GetColumnIndex(string columnName)
        {
            // Reverse of GetColumnName: letters are read right to left as base-26 digits with A =
            // 1, and one is subtracted so the result is zero-based. For AB: B = 2 times 1, plus A
            // = 1 times 26, gives 28, returned as 27. Input is upper-cased first; a character
            // outside A to Z gives a digit outside 1..26.
            columnName = columnName.ToUpper();
            double index = 0;
            for (int i = 0; i < columnName.Length; i++)
            {
                int chToNumber = columnName[columnName.Length - i - 1] - 64;
                index += chToNumber * Math.Pow(26, i);
            }

            return Convert.ToInt32(index) - 1;
        }

        /// <summary>
        /// 指定位置のセル番地を作ります
        /// </summary>
        /// <param name="columnIndex">1から始まる列番号</param>
        /// <param name="rowIndex">1から始まる行番号</param>
        public static string CreateRangeValue(int columnIndex, int rowIndex)
        {
            // Converts the one-based column to the zero-based index GetColumnName expects; column
            // 3, row 5 gives C5.
            return $"{GetColumnName(columnIndex - 1)}{rowIndex}";
        }

        /// <summary>
        /// 列の幅を指定する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        /// <param name="width">幅</param>
        public void SetColumnWidth(Excel.Worksheet worksheet, string address, float width)
        {
            // A bare column such as C becomes C1, since any one cell of the column carries its
            // width. Only upper-case letters match, so lower-case c is passed on unchanged.
            if (Regex.IsMatch(address, "^[A-Z]+$"))
            {
                address += "1";
            }

            GetCell(worksheet, address).ColumnWidth = width;
        }

        /// <summary>
        /// 行の高さを指定する
        /// </summary>
        public void SetRowHeight(Excel.Worksheet worksheet, string address, float height)
        {
            // A bare row number such as 5 becomes A5, since any cell of the row carries its
            // height.
            if (Regex.IsMatch(address, "^[0-9]+$"))
            {
                address = "A" + address;
            }

            GetCell(worksheet, address).RowHeight = height;
        }

        /// <summary>
        /// 指定したセル（または結合したセル）を取得する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        public Excel.Range GetCell(Excel.Worksheet worksheet, string address)
        {
            try
            {
                // The address is resolved on the given worksheet, so a range such as A1:C3 yields
                // a multi-cell range rather than a single cell.
                return worksheet.Range(address);
            }
            catch
            {
                // Every lookup failure becomes a IxraDexException carrying the address, so
                // callers see the address instead of a COM error.
                throw new IxraDexException(string.Format("指定されたセル({0})は取得できませんでした", address));
            }
        }

        /// <summary>
        /// (表示フォーマット)指定したセルの文字列の表示形式を変更する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        /// <param name="formatString">設定する表示形式</param>
        public void SetCellFormat(Excel.Worksheet worksheet, string address, string formatString)
        {
            // The format string goes straight to Excel's NumberFormat, for example 0.00, and
            // applies to every cell of the addressed range.
            GetCell(worksheet, address).NumberFormat = formatString;
        }

        /// <summary>
        /// (書き込み)セルに任意の情報を記入します
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル</param>
        /// <param name="values">複数の指定可能な任意の情報</param>
        public void SetCellValue(Excel.Worksheet worksheet, ExcelIndexData address, params object[] values)
        {
            // CreateRangeAllValue turns the ExcelIndexData into an address string, which is then
            // written with no font color; the Color overload below does the same with a color.
            SetCellValue(worksheet, address.CreateRangeAllValue(), null, values);
        }

        /// <summary>
        /// (書き込み)セルに任意の情報と文字色を記入します
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル</param>
        /// <param name="color">色</param>
        /// <param name="values">複数の指定可能な任意の情報</param>
        public void SetCellValue(Excel.Worksheet worksheet, ExcelIndexData address, Color color, params object[] values)
        {
            SetCellValue(worksheet, address.CreateRangeAllValue(), color, values);
        }

        /// <summary>
        /// セルに任意の情報と文字色を記入します
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル</param>
        /// <param name="color">色</param>
        /// <param name="values">複数の指定可能な任意の情報</param>
        public void SetCellValue(Excel.Worksheet worksheet, string address, Color? color = null, params object[] values)
        {
            // The merge-area size is read first because it limits how many cells the multi-value
            // path below fills.
            ExcelIndexData excelIndexData = GetExcelIndexData(worksheet, address);
            Excel.Range range = GetCell(worksheet, address);
            if (range == null) { return; }

            ///色
            if (color != null)
            {
                // Font color is set before the values, so it covers the whole addressed range even
                // when only some cells receive values.
                SetCellFontColor(worksheet, address, (Color)color);
            }

            // With a single value, the one-element array is assigned to the whole range in one
            // call, and nothing is cleared first.
            if (values.Length == 1)
            {
                ///引数が1つの場合
                range.Value = values;
                return;
            }

            ///連続セル指定(縦,横)
            range.Value = "";
            int index = 0;
            for (int row = 1; row <= excelIndexData.rowCount; row++)
            {
                for (int column = 1; column <= excelIndexData.columnCount; column++)
                {
                    range[row, column].Value = values[index];
                    index++;
                    if (index >= values.Length) { return; }
                }
            }

        }

        /// <summary>
        /// (書き込み)セルに任意の情報を記入します
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル</param>
        /// <param name="values">複数の指定可能な任意の情報</param>
        public void SetCellValue(Excel.Worksheet worksheet, string address, params object[] values)
        {
            SetCellValue(worksheet, address, null, values);
        }

        /// <summary>
        /// セルの文字色を変更します
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        /// <param name="color">色</param>
        public void SetCellFontColor(Excel.Worksheet worksheet, string address, Color color)
        {
            GetCell(worksheet, address).Font.Color = color;
        }

        /// <summary>
        /// 指定したセルの背景色を変更する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        /// <param name="color">色</param>
        public void SetCellBackColor(Excel.Worksheet worksheet, string address, Color color)
        {
            Excel.Range range = GetCell(worksheet, address);
            if (range == null) { return; }
            range.Interior.Color = color;
        }

        /// <summary>
        /// 指定したセルの値を取得する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        /// <returns>セルの値</returns>
        public string GetCellValue(Excel.Worksheet worksheet, string address)
        {
            Excel.Range range = GetCell(worksheet, address);
            if (range == null) { return ""; }
            // A single cell returns its value as text, and an empty cell, whose value is null,
            // gives an empty string.
            if (range.Count == 1)
            {
                return range.Value.ConvertNullToSpace();
            }

            // For several cells Excel returns a two-dimensional array. It is read from its own
            // lower bounds, row by row, and each value is appended followed by a comma.
            object[,] values = (object[,])range.Value;
            string value = "";
            int upperBound1 = values.GetUpperBound(0);
            int upperBound2 = values.GetUpperBound(1);
            for (var i = values.GetLowerBound(0); i <= upperBound1; i++)
            {
                for (var j = values.GetLowerBound(1); j <= upperBound2; j++)
                {
                    value = value + values[i, j].ConvertNullToSpace() + ",";
                }
            }

            // Trimming removes every trailing comma, which also drops empty cells at the end:
            // values 1, 2, empty give 1,2. Empty cells in the middle keep their place, so 1,
            // empty, 3 gives 1,,3.
            return value.TrimEnd(',');
        }

        /// <summary>
        /// ワークシート情報からExcelIndexDataを取得する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <returns>開始位置,行数,列数</returns>
        public ExcelIndexData GetExcelIndexData(Excel.Worksheet worksheet, string address)
        {
            Excel.Range range = GetCell(worksheet, address);
            if (range == null) { return new ExcelIndexData(); }
            try
            {
                // Reports the one-based column and row of the range's top-left cell and the column
                // and row counts of its merge area. A cell inside a merged block reports the
                // block's size; an unmerged cell gives 1 and 1.
                return new ExcelIndexData(range.Column, range.Row, range.MergeArea.Columns.Count, range.MergeArea.Rows.Count);
            }
            catch (COMException)
            {
                // Fallback that works the size out from the range's absolute address. For
                // $A$1:$C$5, the end part $C$5 splits on $ into an empty string, C and 5.
                // GetColumnIndex(C) = 2 is zero-based, so columns = 2 - 1 + 2 = 3 and rows = 5 - 1
                // + 1 = 5. A single-cell address keeps 1 by 1.
                try
                {
                    int columnCount = 1;
                    int rowCount = 1;
                    string[] listAddress = range.Address.Split(':');
                    if (listAddress.Length == 2)
                    {
                        string[] listColumnValue = listAddress[1].Split('$');
                        columnCount = (this.GetColumnIndex(listColumnValue[1]) - range.Column) + 2;
                        rowCount = (listColumnValue[2].ConvertNullToZero() - range.Row) + 1;
                    }

                    return new ExcelIndexData(range.Column, range.Row, columnCount, rowCount);
                }
                catch
                {
                    // Any error while parsing gives a default ExcelIndexData instead of an
                    // exception; SetLine checks for that with CheckCellNull.
                    return new ExcelIndexData();
                }
            }
        }

        /// <summary>
        /// 指定したセルを結合する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="rangeAddress">範囲</param>
        public void MergeRange(Excel.Worksheet worksheet, string rangeAddress)
        {
            Excel.Range range = GetCell(worksheet, rangeAddress);
            if (range == null) { return; }
            // When the cells hold several values, Excel keeps only the top-left one, and with
            // alerts off it does so without asking.
            range.Merge();
        }

        /// <summary>
        /// シート内で：指定した行をコピーし、指定した行先にコピーを貼り付ける
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="copyRowAddressStart">コピー元の開始行(１から始まる行Index)</param>
        /// <param name="copyRowAddressEnd">コピー元の終了行(１から始まる行Index)</param>
        /// <param name="pasteRowAddresStart">貼り付け先の開始行(１から始まる行Index)</param>
        /// <param name="pasteRowAddresEnd">貼り付け先の終了行(１から始まる行Index)</param>
        public void CopyRow(Excel.Worksheet worksheet, int copyRowAddressStart, int copyRowAddressEnd, int pasteRowAddresStart, int pasteRowAddresEnd)
        {
            //前行(ここからコピー) 180745:180745
            string copyRowAdresss = string.Format("{0}:{1}", copyRowAddressStart, copyRowAddressEnd);
            // Excel only selects ranges on the active sheet, so the sheet is selected first. The
            // target rows must be the selection when Paste runs, because Worksheet.Paste with no
            // destination pastes at the selection.
            worksheet.Select();
            worksheet.Rows[copyRowAdresss].Copy();

            //後行(ここに貼り付け) 180746:180746
            string pasteRowAdresss = string.Format("{0}:{1}", pasteRowAddresStart, pasteRowAddresEnd);
            worksheet.Select();
            worksheet.Rows[pasteRowAdresss].Select();
            worksheet.Paste();
        }

        /// <summary>
        /// 外部のシート情報を結合する
        /// </summary>
        /// <param name="workSheetBase">結合先(結合元を上書き)</param>
        /// <param name="baseRowsAddress">後行</param>
        /// <param name="workSheetMove">結合元(結合先から後行が削除されます)</param>
        /// <param name="moveRowsAddress">前行</param>
        public void MergeSheet(Excel.Worksheet workSheetBase, string baseRowsAddress, Excel.Worksheet workSheetMove, string moveRowsAddress)
        {
            //結合元行からコピー
            workSheetMove.Select();
            // Same clipboard pattern as CopyRow but across sheets. Rows of workSheetMove are
            // copied and pasted over baseRowsAddress in workSheetBase. workSheetMove is then
            // deleted without a prompt, since alerts are off. Both addresses are row ranges such
            // as 5:7, passed to Rows as given.
            workSheetMove.Rows[moveRowsAddress].Copy();

            //結合先行に貼り付け
            workSheetBase.Select();
            workSheetBase.Rows[baseRowsAddress].Select();///前行と後行 10568:10568 10569:10569
            workSheetBase.Paste();

            //結合元を削除
            workSheetMove.Delete();
        }

        #endregion

        #region 線を引く
        /// <summary>
        /// 指定したセルに罫線を引く
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">セル番地</param>
        public void SetLine(Excel.Worksheet worksheet, string address,
                            bool left = true, bool top = true, bool bottom = true, bool right = true,
                            bool insideVertical = true, bool insideHorizontal = true)
        {
            // The address is widened to the full merge area through ExcelIndexData, so borders
            // surround a whole merged block even when only its top-left cell is named. When
            // CheckCellNull reports true, nothing is drawn.
            ExcelIndexData cIndex = GetExcelIndexData(worksheet, address);
            if (cIndex.CheckCellNull()) { return; }

            Excel.Range range = GetCell(worksheet, cIndex.CreateRangeAllValue());

            ///線
            XlLineStyle lineStyle = XlLineStyle.xlContinuous;
            // Every side whose flag is true gets the same thin continuous line; a side whose flag
            // is false is left as it was, not cleared.
            XlBorderWeight borderWeight = XlBorderWeight.xlThin;
            if (left)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlEdgeLeft];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }

            if (top)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlEdgeTop];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }

            if (bottom)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlEdgeBottom];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }

            if (right)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlEdgeRight];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }

            if (insideVertical)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlInsideVertical];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }

            if (insideHorizontal)
            {
                NetOffice.ExcelApi.Border border = range.Borders[XlBordersIndex.xlInsideHorizontal];
                border.LineStyle = lineStyle;
                border.Weight = borderWeight;
            }
        }
        #endregion

        #region 図形操作

        public NetOffice.ExcelApi.Shape GetShape(Excel.Worksheet workSheetCopy, string shapeName, out float shapeWidth, out float shapeHeight)
        {
            shapeWidth = 0;
            shapeHeight = 0;   
            Excel.Shape shapeCopy = null;

            //図形を決める
            workSheetCopy.Select();

            try
            {
                // Shapes.Range takes the name, and [1] picks the first match. Any failure, such as
                // no shape with that name, returns null with both sizes left at 0.
                shapeCopy = workSheetCopy.Shapes.Range(shapeName)[1]; 
            }
            catch
            {
                return null;
            }

            // The size is recorded before copying so CopyShape can restore it after the paste.
            // Placement is set so the shape moves and resizes with its cells.
            shapeWidth = shapeCopy.Width;
            shapeHeight = shapeCopy.Height;
            shapeCopy.Placement = XlPlacement.xlMoveAndSize;

            return shapeCopy;
        }

        public void ExecuteShapeCopy(Excel.Worksheet workSheetCopy, Excel.Shape shapeCopy)
        {
            // Makes up to three copy attempts, waiting 3 seconds before the second and third. The
            // exception is rethrown after the third failure, or at once when CheckNotRetry
            // matches; a successful copy breaks out of the loop.
            bool retry = false;
            for(int i = 0; i < 3; i++)
            {
                try
                {
                    if (retry) { System.Threading.Thread.Sleep(3000); }
                    shapeCopy.Copy();
                }
                catch (Exception ex)
                {
                    if(i == 2 || CheckNotRetry(ex))
                    {
                        throw;
                    }

                    retry = true;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// コピーして貼り付ける
        /// </summary>
        /// <param name="workSheetCopy">シートコピー</param>
        /// <param name="workSheetPaste">シートペースト</param>
        /// <param name="shapeName">図形名</param>
        /// <param name="pasteAddress">貼り付け番地</param>
        public void CopyShape(Excel.Worksheet workSheetCopy, Excel.Worksheet workSheetPaste, string shapeName, string pasteAddress = "")
        {
            //コピー先の情報(コピー先のワークシート、コピーしたい図形の名前)
            Excel.Shape shapeCopy = GetShape(workSheetCopy, shapeName, out float shapeWidth, out float shapeHeight);
            // When the shape can't be found, the method returns and nothing is copied or pasted.
            if (shapeCopy == null) { return; }

            ExecuteShapeCopy(workSheetCopy, shapeCopy);

            //貼り付け先の情報(ペーストするシート)
            workSheetPaste.Select();

            ///情報を取得できないと例外発生する
            Excel.Range pasteAddressRange = null;
            // An empty pasteAddress pastes at whatever cell is currently selected on the paste
            // sheet; otherwise that cell is selected first, so the paste lands there.
            if (pasteAddress != "")
            {
                pasteAddressRange = GetCell(workSheetPaste, pasteAddress);
                if (pasteAddressRange == null) { return; }
                pasteAddressRange.Select();
            }

            //貼り付け処理と貼り付け完了待ちの処理
            bool retry = false;
            // Paste loop with up to three attempts. Before attempts two and three it waits 1000 +
            // 1000 × pasteAttempt ms, that is 2000 ms and then 3000 ms. Each attempt polls the
            // clipboard up to three times, one second apart, then waits WaitCopyShapeSleep.
            // Success means the shape count rose. If it never rises, the loop ends after three
            // attempts without an exception.
            int pasteAttempt;
            for (pasteAttempt = 0; pasteAttempt < 3; pasteAttempt++)
            {
                try
                {
                    if (retry) { System.Threading.Thread.Sleep(1000 + (1000 * pasteAttempt)); }

                    //タイミングを取る
                    for (int clipboardCheck = 0; clipboardCheck < 3; clipboardCheck++)
                    {
                        if (CheckShapeClipBoard()) { break; }
                        System.Threading.Thread.Sleep(1000);
                    }

                    if (WaitCopyShapeSleep > 0)
                    {
                        System.Threading.Thread.Sleep(WaitCopyShapeSleep);
                    }

                    //貼り付け前後でオブジェクト数の比較
                    int pasteShapeCount = workSheetPaste.Shapes.Count;
                    workSheetPaste.Paste();
                    int lastPasteShapeCount = workSheetPaste.Shapes.Count;
                    if(pasteShapeCount < lastPasteShapeCount) { break; }

                    //時々失敗するからもう一回
                    retry = true;
                }
                catch(Exception ex)
                {
                    //最後はリトライしない
                    if(pasteAttempt == 2 || CheckNotRetry(ex)) 
                    { 
                        throw;
                    }
                   
                    retry = true;
                    continue;
                }
            }


            //対象図形名にフォーカスを変更
            Excel.Shape shapePaste = null;
            // The pasted copy is looked up by the original shape's name, using the same three
            // tries and 3-second waits as ExecuteShapeCopy. If the paste sheet already held a
            // shape of that name, the first match is taken.
            retry = false;
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    if (retry) { System.Threading.Thread.Sleep(3000); }
                    shapePaste = workSheetPaste.Shapes.Range(shapeName)[1];
                }
                catch(Exception ex)
                {
                    if(i == 2 || CheckNotRetry(ex))
                    {
                        throw ex;
                    }
                    retry = true;
                    continue;
                }
                break;
            }

            //貼り付け先の位置とサイズを変更する
            if (pasteAddressRange != null)
            {
                // Moves the copy's top-left corner onto the paste cell; Top and Left are converted
                // to float through their text form.
                shapePaste.Top = float.Parse(pasteAddressRange.Top.ToString());
                shapePaste.Left = float.Parse(pasteAddressRange.Left.ToString());
            }

            // After Paste, Excel leaves the pasted object selected, so the runtime type of
            // Selection decides how it is resized. Group objects, pictures and text boxes get back
            // the width and height recorded by GetShape; any other type keeps the size Excel gave
            // it.
            switch (GlobalModule.Selection.GetType().ToString())
            {
                //グループ図形
                case "NetOffice.ExcelApi.GroupObject":
                    {
                        Excel.GroupObject groupObject = (Excel.GroupObject)GlobalModule.Selection;
                        groupObject.Width = shapeWidth;
                        groupObject.Height = shapeHeight;
                        break;
                    }
                //画像
                case "NetOffice.ExcelApi.Picture":
                    {
                        Excel.Picture picture = (Excel.Picture)GlobalModule.Selection;
                        picture.Width = shapeWidth;
                        picture.Height = shapeHeight;
                        break;
                    }
                //テキストボックス
                case "NetOffice.ExcelApi.TextBox":
                    {
                        Excel.TextBox textBox = (Excel.TextBox)GlobalModule.Selection;
                        textBox.Width = shapeWidth;
                        textBox.Height = shapeHeight;
                        break;
                    }
            }
        }

        private bool CheckNotRetry(Exception ex)
        {
            // Both codes below are searched for in the exception's full text, which includes inner
            // exceptions. Either one makes the caller stop retrying at once, while a null
            // exception allows retries.
            if (ex == null) { return false; }
            ///クリップボードが壊れているとき
            if (ex.ToString().Contains("0x800706BE")) { return true; }
            ///RPCサーバーが動作していなくて使用できない状態のとき
            if (ex.ToString().Contains("0x800706BA")) { return true; }
            return false;
        }

        private bool CheckShapeClipBoard()
        {
            // Reports whether the clipboard holds a format whose name contains one of the listed
            // words; CopyShape uses this to decide the copied shape has arrived. Windows Forms
            // clipboard access needs an STA thread. Any exception gives false, so on other threads
            // this returns false and the caller's wait loop runs in full.
            bool findShapeData = false;
            try
            {
                var data = Clipboard.GetDataObject();
                if (data != null)
                {
                    foreach (var format in data.GetFormats())
                    {
                        if (format.Contains("Excel") || format.Contains("Shape") || format.Contains("Bitmap") || format.Contains("PNG") || format.Contains("GIF"))
                        {
                            findShapeData = true;
                            break;
                        }
                    }
                }
                return findShapeData;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 図形にハイパーリンク情報を追加する
        /// </summary>
        /// <param name="workSheetWork">作業シート</param>
        /// <param name="shapeName">図形名</param>
        /// <param name="URL">URL（ハイパーリンク情報）</param>
        public void SetShapeHyperlink(Excel.Worksheet workSheetWork, string shapeName, string URL)
        {
            //対象図形名にフォーカスを変更
            Excel.Shape shapeData = null;
            // The sheet is selected, the first shape named shapeName is taken, and the hyperlink
            // is attached with that shape as its anchor. Unlike GetShape, a lookup failure is not
            // caught here.
            workSheetWork.Select();
            shapeData = workSheetWork.Shapes.Range(shapeName)[1];

            //リンク貼り付け
            workSheetWork.Hyperlinks.Add(shapeData, URL);
        }

        /// <summary>
        /// 図形を設置する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="shapeType">図系の種類</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <param name="color">色</param>
        /// <returns></returns>
        private Excel.Shape AddShape(Excel.Worksheet worksheet, MsoAutoShapeType shapeType,
                                    float left, float top, float width, float height, Color? color = null)
        {
            // Builds an outline-only shape, with the fill hidden and the line shown in the given
            // color or in black. Excel takes the color as an RGB integer, so the components go
            // through VisualBasic RGB. Placement is set so the shape moves and resizes with its
            // cells.
            Excel.Shape shape = worksheet.Shapes.AddShape(shapeType, left, top, width, height);
            shape.Fill.Visible = MsoTriState.msoFalse;
            shape.Line.Visible = MsoTriState.msoTrue;
            Color setColor = (color == null) ? Color.Black : (Color)color;
            shape.Line.ForeColor.RGB = VisualBasic.Information.RGB(setColor.R, setColor.G, setColor.B);
            shape.Placement = XlPlacement.xlMoveAndSize;
            return shape;
        }

        /// <summary>
        /// シートに四角形の図形を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <param name="color">色</param>
        public Excel.Shape AddShapeSquare(Excel.Worksheet worksheet, string address, float width, float height, Color? color = null)
        {
            Excel.Range range = GetCell(worksheet, address);
            // The cell's Left and Top, in points, become the shape's position. If either can't be
            // parsed it becomes 0, the sheet's top or left edge.
            return AddShapeSquare(worksheet, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height, color);
        }

        /// <summary>
        /// シートに四角形の図形を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <param name="color">色</param>
        public Excel.Shape AddShapeSquare(Excel.Worksheet worksheet, float left, float top, float width, float height, Color? color = null)
        {
            return AddShape(worksheet, MsoAutoShapeType.msoShapeRectangle, left, top, width, height, color);
        }

        /// <summary>
        /// シートに丸い図形を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <param name="color">色</param>
        /// <returns></returns>
        public Excel.Shape AddShapeCircle(Excel.Worksheet worksheet, string address, float width, float height, Color? color = null)
        {
            Excel.Range range = GetCell(worksheet, address);
            // Same placement rule as AddShapeSquare: the cell's top-left corner, with 0 for an
            // unparsable value.
            return AddShapeCircle(worksheet, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height, color);
        }

        /// <summary>
        /// シートに丸い図形を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <param name="color">色</param>
        /// <returns></returns>
        public Excel.Shape AddShapeCircle(Excel.Worksheet worksheet, float left, float top, float width, float height, Color? color = null)
        {
            return AddShape(worksheet, MsoAutoShapeType.msoShapeOval, left, top, width, height, color);
        }

        /// <summary>
        /// シートに画像を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        public void AddPicture(Excel.Worksheet worksheet, string pictureFilePath, string address, float width, float height)
        {
            Excel.Range range = GetCell(worksheet, address);
            AddPicture(worksheet, pictureFilePath, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height);
        }

        /// <summary>
        /// シートに画像を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        public void AddPicture(Excel.Worksheet worksheet, string pictureFilePath, float left, float top, float width, float height)
        {
            // The file is checked first, so a missing path gives an IxraDexException naming the
            // path.
            if (!File.Exists(pictureFilePath))
            { throw new IxraDexException($"指定されたファイルが存在しません。パス：{pictureFilePath}"); }

            //画像を貼り付ける
            Excel.Shape shape = worksheet.Shapes.AddPicture(pictureFilePath, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, width, height);
            // The picture is inserted as an embedded copy, not linked and saved with the document,
            // so the workbook no longer needs the file. Placement then ties it to the cells.
            shape.Placement = XlPlacement.xlMoveAndSize;
        }

        /// <summary>
        /// シートにグラフ(縦帯グラフ)を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="dataAddress">グラフに出力される範囲</param>
        /// <param name="title">タイトル(""と入力されると表示されなくなる)</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <returns></returns>
        public Excel.Shape AddChartVerticalBar(Excel.Worksheet worksheet, string dataAddress, string title, string address, float width, float height)
        {
            Excel.Range range = GetCell(worksheet, address);
            return AddChartVerticalBar(worksheet, dataAddress, title, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height);
        }

        /// <summary>
        /// シートにグラフ(縦帯グラフ)を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="dataAddress">グラフに出力される範囲</param>
        /// <param name="title">タイトル(""と入力されると表示されなくなる)</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <returns></returns>
        public Excel.Shape AddChartVerticalBar(Excel.Worksheet worksheet, string dataAddress, string title, float left, float top, float width, float height)
        {
            // Clustered column chart; the line and pie helpers likewise pass their chart type on
            // to AddChart.
            return AddChart(worksheet, XlChartType.xlColumnClustered, dataAddress, title, left, top, width, height);
        }

        /// <summary>
        /// シートに円グラフを指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="dataAddress">グラフに出力される範囲</param>
        /// <param name="title">タイトル(""と入力されると表示されなくなる)</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <returns></returns>
        public Excel.Shape AddChartCircle(Excel.Worksheet worksheet, string dataAddress, string title, string address, float width, float height)
        {
            Excel.Range range = GetCell(worksheet, address);
            return AddChartCircle(worksheet, dataAddress, title, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height);
        }

        public Excel.Shape AddChartCircle(Excel.Worksheet worksheet, string dataAddress, string title, float left, float top, float width, float height)
        {
            return AddChart(worksheet, XlChartType.xlPie, dataAddress, title, left, top, width, height);
        }

        /// <summary>
        /// シートにグラフ(折れ線)を指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="dataAddress">グラフに出力される範囲</param>
        /// <param name="title">タイトル(""と入力されると表示されなくなる)</param>
        /// <param name="address">貼り付け位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <returns></returns>
        public Excel.Shape AddChartLine(Excel.Worksheet worksheet, string dataAddress, string title, string address, float width, float height)
        {
            Excel.Range range = GetCell(worksheet, address);
            return AddChartLine(worksheet, dataAddress, title, range.Left.ConvertNullToZeroFloat(), range.Top.ConvertNullToZeroFloat(), width, height);
        }

        public Excel.Shape AddChartLine(Excel.Worksheet worksheet, string dataAddress, string title, float left, float top, float width, float height)
        {
            return AddChart(worksheet, XlChartType.xlLine, dataAddress, title, left, top, width, height);
        }

        /// <summary>
        /// シートにグラフを指定して追加する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="xlChartType">グラフの種類</param>
        /// <param name="dataAddress">グラフに出力される範囲</param>
        /// <param name="title">タイトル(""と入力されると表示されなくなる)</param>
        /// <param name="left">幅位置</param>
        /// <param name="top">高さ位置</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        /// <returns></returns>
        private Excel.Shape AddChart(Excel.Worksheet worksheet, XlChartType xlChartType, string dataAddress, string title, float left, float top, float width, float height)
        {
            // AddChart2 with style -1 uses Excel's default style for the chart type. The data
            // range is resolved through GetCell after the chart is created, so a bad dataAddress
            // throws with an empty chart already on the sheet. An empty title deletes the title
            // element; any other text replaces it.
            Excel.Shape shape = worksheet.Shapes.AddChart2(-1, xlChartType, left, top, width, height);
            shape.Chart.SetSourceData(GetCell(worksheet, dataAddress));
            if (title != "")
            {
                shape.Chart.ChartTitle.Text = title;
            }
            else
            {
                shape.Chart.ChartTitle.Delete();
            }
            return shape;
        }

        #endregion

        #region シートやブックの編集
        /// <summary>
        /// 指定したExcelファイルを開く
        /// </summary>
        /// <param name="excelFilePath">Excelファイルのパス</param>
        /// <returns>オープンしたエクセルファイル名</returns>
        public Excel.Workbook OpenWorkbook(string excelFilePath)
        {
            ///指定したパスのエクセルファイルを開く
            workbook = Workbooks.Open(excelFilePath);
            // The opened book replaces any earlier one in the workbook field, which Preview,
            // SaveExcel, SavePDF and the sheet helpers then use; the earlier book is not closed.
            return workbook;
        }

        /// <summary>
        /// 新規ブックを作成する
        /// </summary>
        /// <returns>オープンしたエクセルファイル名</returns>
        public Excel.Workbook AddWorkbook()
        {
            ///新しいブックを追加する
            workbook = Workbooks.Add();
            // Same as OpenWorkbook but for a new blank book.
            return workbook;
        }

        /// <summary>
        /// ワークシートを新規作成する
        /// </summary>
        /// <param name="sheetName">シート名(""で作らない)</param>
        public Excel.Worksheet AddWorksheet(string sheetName = "")
        {
            // A workbook is created first if none is current, so this can be the first call after
            // construction.
            if (workbook == null)
            {
                AddWorkbook();
            }

            ///シートを取得し、シート名を変えて、選択状態にする
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets.Add();

            // Worksheets.Add inserts the new sheet before the active one. An empty sheetName keeps
            // the name Excel assigned.
            if (sheetName != "")
            {
                worksheet.Name = sheetName;
            }
            // Leaves the new sheet as the active sheet, which the Select-based copy and paste
            // helpers rely on.
            worksheet.Select();

            return worksheet;
        }

        /// <summary>
        /// ワークシートを削除する
        /// </summary>
        /// <param name="sheetName">シート名</param>
        public void DeleteWorksheet(string sheetName)
        {
            try
            {
                // Any failure, including a name GetWorksheet can't find, is ignored, so deleting a
                // missing sheet does nothing.
                GetWorksheet(sheetName).Delete();
            }
            catch { }
        }

        /// <summary>
        /// ワークシートを表示する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        public void ShowWorksheet(Excel.Worksheet worksheet)
        {
            // Visibility is restored before Select, since Excel can't select a hidden sheet.
            worksheet.Visible = XlSheetVisibility.xlSheetVisible;
            worksheet.Select();
        }

        /// <summary>
        /// ワークシートを非表示にする
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        public void HideWorksheet(Excel.Worksheet worksheet)
        {
            try
            {
                // Errors are ignored; Excel refuses to hide the last visible sheet, so that call
                // quietly does nothing.
                worksheet.Visible = XlSheetVisibility.xlSheetHidden;
            }
            catch { }
        }

        /// <summary>
        /// ワークシートの名前を変更する
        /// </summary>
        /// <param name="nowSheetName">変更するシート</param>
        /// <param name="newSheetName">変更後の名前</param>
        public Excel.Worksheet ChangeWorksheetName(string nowSheetName, string newSheetName)
        {
            ///指定したシートの名前を変更する
            Excel.Worksheet sheet = GetWorksheet(nowSheetName);
            // GetWorksheet throws if nowSheetName doesn't exist, and Excel rejects a name already
            // used by another sheet.
            sheet.Name = newSheetName;
            return sheet;
        }

        /// <summary>
        /// 指定されたシート名のワークシートを取得する
        /// </summary>
        public Excel.Worksheet GetWorksheet(string sheetName)
        {
            // Like AddWorksheet, this creates a blank workbook when none is current, so the search
            // then runs over its default sheets.
            if (workbook == null)
            {
                AddWorkbook();
            }

            ///シートをシート名から取得する
            for (int i = 1; i <= workbook.Worksheets.Count; i++)
            {
                // Sheets are 1-based, and names are compared with ==, which is case-sensitive. A
                // search for sheet1 misses a sheet named Sheet1, even though Excel treats sheet
                // names case-insensitively.
                Excel.Worksheet w = (Excel.Worksheet)workbook.Worksheets[i];
                if (w.Name == sheetName)
                {
                    return w;
                }
            }

            // Reaching this line means no sheet matched; the searched name is put in the message.
            throw new IxraDexException("Worksheet取得失敗(シート名:" + sheetName + ")");
        }

        /// <summary>
        /// ワークシートをコピーする
        /// </summary>
        /// <param name="nowSheetName">コピーするシート名</param>
        /// <param name="newSheetName">コピー先のシート名</param>
        public Excel.Worksheet CopyWorksheet(string nowSheetName, string newSheetName)
        {
            Excel.Worksheet sheet = GetWorksheet(nowSheetName);
            ///シートを選択して、シートをコピーして、生成されたシートの名前を変更する
            sheet.Select();
            // Copy with the source as its Before argument places the copy just in front of the
            // source and makes the copy active, so ActiveSheet is read straight after to get it.
            sheet.Copy(sheet);
            Excel.Worksheet newSheet = (Excel.Worksheet)ActiveSheet;
            newSheet.Name = newSheetName;
            return newSheet;
        }

        /// <summary>
        /// ワークシートの全ての改ページを削除
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        public void ClearAlllBreaks(Excel.Worksheet worksheet)
        {
            // Removes the sheet's manual page breaks, leaving Excel's automatic ones.
            worksheet.ResetAllPageBreaks();
        }

        /// <summary>
        /// ワークシートの水平方向の改ページを任意の範囲に設定する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="rangeAddress">設定したい範囲</param>
        public void SetHPageBreaks(Excel.Worksheet worksheet, string rangeAddress)
        {
            // The break goes above the range's top row; for example, A10 puts a break between rows
            // 9 and 10.
            worksheet.Select();
            Excel.Range range = GetCell(worksheet, rangeAddress);
            if (range == null) { return; }
            worksheet.HPageBreaks.Add(range);
        }

        /// <summary>
        /// ワークシートの垂直方向の改ページを任意の範囲に設定する
        /// </summary>
        /// <param name="worksheet">ワークシート</param>
        /// <param name="rangeAddress">設定したい範囲</param>
        public void SetVPageBreaks(Excel.Worksheet worksheet, string rangeAddress)
        {
            // The vertical break goes left of the range's column. Unlike the horizontal version, a
            // failure here is written to the console and the call returns normally.
            worksheet.Select();
            Excel.Range range = GetCell(worksheet, rangeAddress);
            if (range == null) { return; }

            try
            {
                worksheet.VPageBreaks.Add(range);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        #endregion

    }

    #region クラス
    public static class ExtensionMethods
    {
        /// <summary>
        /// オブジェクトをstring型に変換する。もしnullの場合は空文字を返却
        /// </summary>
        /// <param name="s">object型の値</param>
        public static string ConvertNullToSpace(this object s)
        {
            // Never throws: null gives an empty string, and a ToString that throws is also turned
            // into an empty string.
            try
            {
                if (s == null) { return ""; }
                return s.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// オブジェクトをint型に変換する。もしnullの場合は0を返却
        /// </summary>
        /// <param name="s">object型の値</param>
        public static int ConvertNullToZero(this object s)
        {
            try
            {
                if (s == null) { return 0; }
                // A failed parse leaves num at 0, so text such as 12.5 or abc gives 0, as does
                // null.
                int.TryParse(s.ToString(), out int num);
                return num;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// オブジェクトをfloat型に変換する。もしnullの場合は0を返却
        /// </summary>
        /// <param name="s">object型の値</param>
        public static float ConvertNullToZeroFloat(this object s)
        {
            try
            {
                if (s == null) { return 0; }
                // Parses with the current culture's number format; unparsable text or null gives
                // 0.
                float.TryParse(s.ToString(), out float num);
                return num;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// オブジェクトをディープコピーする
        /// </summary>
        /// <typeparam name="T">超汎用的型</typeparam>
        /// <param name="target">データ</param>
        public static T Copy<T>(this T target)
        {
            // Deep copy by a BinaryFormatter round trip: the whole object graph is serialized into
            // memory and read back as new objects. Every type in the graph must be marked
            // Serializable, or Serialize throws a SerializationException.
            object copy = null;
            using (var codeStream = new MemoryStream())
            {
                var serializer = new BinaryFormatter();
                serializer.Serialize(codeStream, target);
                codeStream.Position = 0;
                copy = serializer.Deserialize(codeStream);
            }
            return (T)copy;
        }
    }

    /// <summary>
    /// The exception this library throws for failed startup checks and for cells, sheets or files
    /// it can't find; it carries only a message.
    /// </summary>
    public class IxraDexException : Exception
    {
        public IxraDexException(string message)
            : base(message)
        { }
    }
    #endregion
}
