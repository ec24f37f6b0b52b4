using System.Collections.Generic;
using NortaTia;
using Xunit;

namespace ScanSync.Tests
{
    public class SortingTests
    {
        class Row
        {
            public string Name { get; set; }
            public int Rank;
            public string Tag { get; set; }
        }

        [Fact]
        public void MultiSortOrdersByEachKeyInTurnDescendingWhereAskedAndKeepsEqualItemsInOrder()
        {
            List<Row> rows = new List<Row>
            {
                new Row { Name = "b", Rank = 1, Tag = "first" },
                new Row { Name = "a", Rank = 2, Tag = "second" },
                new Row { Name = "b", Rank = 3, Tag = "third" },
                new Row { Name = "a", Rank = 2, Tag = "fourth" },
                new Row { Name = "a", Rank = 10, Tag = "fifth" },
            };
            // Name ascending, then Rank descending; Rank is a field, so it takes
            // SortFieldAndDirection.
            List<SortPropOrFieldAndDirection> keys = new List<SortPropOrFieldAndDirection>
            {
                new SortPropertyAndDirection("Name"),
                new SortFieldAndDirection("Rank", true),
            };

            List<Row> sorted = Sorting.MultiSort(rows, keys);

            // The a rows come first: Rank 10, then the two Rank 2 rows in input order (second,
            // fourth), then the b rows with 3 before 1. Putting 10 before 2 shows the ranks
            // compare as numbers.
            Assert.Equal(new[] { "fifth", "second", "fourth", "third", "first" }, sorted.ConvertAll(r => r.Tag));
        }
    }
}
