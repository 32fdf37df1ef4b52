/*
 * Checks ChartsDataLists lookups and header registration, using separately built header instances
 * that share titles.
 */
using System.Collections.Generic;
using Xunit;

namespace LorbeNo.Tests
{
    public class ChartsDataListsTests
    {
        [Fact]
        public void CellsAreFoundByTitlesInEitherOrderAndAnEmptyCellReadsZero()
        {
            ChartsDataLists lists = new ChartsDataLists();
            lists.Columns = new List<ChartsColumn> { new ChartsColumn("a"), new ChartsColumn("b") };
            lists.Rows = new List<ChartsRow> { new ChartsRow("x") };
            // With false, the c/y value joins Values but neither of its headers is added, as the
            // counts at the end show.
            lists.Add(new ChartsValue(new ChartsColumn("a"), new ChartsRow("x"), 5), false);
            lists.Add(new ChartsValue(new ChartsColumn("c"), new ChartsRow("y"), 7), false);
            Assert.Equal(5, lists[lists.Columns[0], lists.Rows[0]]);
            Assert.Equal(5, lists[lists.Rows[0], lists.Columns[0]]);
            // Column b has a header but no value, so the indexer falls back to 0.
            Assert.Equal(0, lists[lists.Columns[1], lists.Rows[0]]);
            // Without registering, c and y stay out of Columns and Rows.
            Assert.Equal(2, lists.Columns.Count);
            Assert.Single(lists.Rows);
        }

        [Fact]
        public void AddRegistersEachNewColumnAndRowTitleOnceInFirstSeenOrder()
        {
            ChartsDataLists lists = new ChartsDataLists();
            lists.Add(new ChartsValue(new ChartsColumn("b"), new ChartsRow("x"), 1));
            lists.Add(new ChartsValue(new ChartsColumn("a"), new ChartsRow("x"), 2), true);
            lists.Add(new ChartsValue(new ChartsColumn("b"), new ChartsRow("y"), 3));
            // Column b comes first because its value came first; the third value repeats b and
            // only adds row y.
            Assert.Equal(new[] { "b", "a" }, lists.Columns.ConvertAll(c => c.Title));
            Assert.Equal(new[] { "x", "y" }, lists.Rows.ConvertAll(r => r.Title));
            // All three values count, registered or not: 1 + 2 + 3 = 6.
            Assert.Equal(6, lists.GetSum());
        }
    }
}
