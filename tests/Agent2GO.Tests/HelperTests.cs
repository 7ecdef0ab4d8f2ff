/*
 * Checks the Remove extension on ObservableCollection: it drops every element matching the
 * predicate, keeps the rest in order and returns how many were removed, or 0 when nothing matches.
 */
using System.Collections.ObjectModel;
using Agent2GO.Helpers;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    public class HelperTests
    {
        [Fact]
        public void RemoveDropsEveryMatchAndCountsThem()
        {
            var items = new ObservableCollection<int> { 1, 2, 3, 4, 5, 6 };

            Assert.Equal(3, items.Remove(x => x % 2 == 0));
            Assert.Equal(new[] { 1, 3, 5 }, items);
            Assert.Equal(0, items.Remove(x => x > 10));
        }
    }
}
