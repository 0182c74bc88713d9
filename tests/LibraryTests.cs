/*
 * Tests the library's static helpers and ExcelIndexData, which turn one-based column and row
 * numbers into cell references like "C5" and step them by their column and row counts.
 * Constructing IxraDex is expected to throw, so every other test uses static or extension members.
 */
using Xunit;

namespace IxraDex.Tests
{
    /// <summary>
    /// The library's jobs that run without an instance: every instance job begins behind the evaluation check
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void ConstructionIsRefusedForThisCaller()
        {
            IxraDexException refused = Assert.Throws<IxraDexException>(() => new IxraDex());
            // The exact message text is compared, so any change to its wording fails this test.
            Assert.Equal("このDLLは評価用のため、利用できません。", refused.Message);
        }

        /// <summary>
        /// Letters follow bijective base 26: 25 is Z, 26 rolls over to AA, and 702 is the first
        /// three-letter name, AAA.
        /// </summary>
        [Theory]
        [InlineData(0, "A")]
        [InlineData(25, "Z")]
        [InlineData(26, "AA")]
        [InlineData(701, "ZZ")]
        [InlineData(702, "AAA")]
        public void GetColumnNameGivesLettersOfZeroBasedIndex(int index, string name)
        {
            Assert.Equal(name, IxraDex.GetColumnName(index));
        }

        [Fact]
        public void CreateRangeValueTakesOneBasedColumnAndRow()
        {
            Assert.Equal("C5", IxraDex.CreateRangeValue(3, 5));
        }

        [Fact]
        public void CreateRangeAllValueSpansColumnAndRowCounts()
        {
            // Start at column 3, row 5 with 3 columns and 2 rows, so the end is column 3+3-1=5
            // (E), row 5+2-1=6.
            Assert.Equal("C5:E6", new ExcelIndexData(3, 5, 3, 2).CreateRangeAllValue());
        }

        [Fact]
        public void NextColumnAndNextRowMoveByCountsAndResetGoesBack()
        {
            ExcelIndexData index = new ExcelIndexData(2, 3, 2, 4);
            // Each step moves by the counts: the column goes 2+2=4 (D) and the row goes 3+4=7.
            index.NextColumn();
            index.NextRow();
            Assert.Equal("D7", index.CreateRangeValue());
            index.ResetDefaultIndex();
            Assert.Equal("B3", index.CreateRangeValue());

            ExcelIndexData other = new ExcelIndexData(1, 1, 1, 1);
            other.NextRow();
            // The overload resets the argument, not the caller, back to its own starting cell.
            index.ResetDefaultIndex(other);
            Assert.Equal("A1", other.CreateRangeValue());
        }

        [Fact]
        public void CheckCellNullIsTrueOnlyForEmptyIndexData()
        {
            Assert.True(new ExcelIndexData().CheckCellNull());
            Assert.False(new ExcelIndexData(1, 1, 1, 1).CheckCellNull());
        }

        [Fact]
        public void ConvertersGiveEmptyOrZeroForNullAndUnreadableText()
        {
            Assert.Equal("", ((object)null).ConvertNullToSpace());
            Assert.Equal("5", 5.ConvertNullToSpace());
            Assert.Equal(0, ((object)null).ConvertNullToZero());
            Assert.Equal(7, "7".ConvertNullToZero());
            // A decimal string is not read as an integer, so it falls back to zero.
            Assert.Equal(0, "12.5".ConvertNullToZero());
            Assert.Equal(0f, ((object)null).ConvertNullToZeroFloat());
            Assert.Equal(2.5f, 2.5f.ConvertNullToZeroFloat());
            Assert.Equal(0f, "x".ConvertNullToZeroFloat());
        }

        [Fact]
        public void CopyGivesAnIndependentCopy()
        {
            ExcelIndexData original = new ExcelIndexData(2, 3, 1, 1);
            ExcelIndexData copy = original.Copy();
            // Stepping the copy must leave the original's position unchanged.
            copy.NextColumn();
            Assert.Equal("C3", copy.CreateRangeValue());
            Assert.Equal("B3", original.CreateRangeValue());
        }
    }
}
