/*
 * Checks the enumerable helpers by their results: random picks from a sequence with or without a
 * predicate, duplicate detection with the default comparer or a given one, and the index of the
 * first match.
 */
using System;
using System.Collections.Generic;
using Xunit;

// the Unity stand-in's statics are shared by all tests
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TordeRel.Tests
{
    public class EnumerableHelperTests
    {
        [Fact]
        public void TakeRandomPicksAnItemThatMatches()
        {
            var items = new[] { 1, 2, 3 };

            // The pick is random, so only membership can be checked; each predicate case below has
            // a single match and so a fixed result.
            Assert.Contains(items.TakeRandom(), items);
            Assert.Contains(items.TakeRandomOrDefault(), items);
            Assert.Equal(3, items.TakeRandom(i => i > 2));
            Assert.Equal(2, items.TakeRandomOrDefault(i => i == 2));
        }

        [Fact]
        public void TakeRandomOfNothingThrowsOrGivesDefault()
        {
            Assert.Throws<InvalidOperationException>(() => new int[0].TakeRandom());
            // On an empty source TakeRandom throws, while the OrDefault form gives default(int),
            // which is 0, and for strings null.
            Assert.Equal(0, new int[0].TakeRandomOrDefault());
            Assert.Null(new[] { "a" }.TakeRandomOrDefault(s => s == "b"));
        }

        [Fact]
        public void HasDuplicatesUsesTheComparer()
        {
            Assert.True(new[] { 1, 2, 1 }.HasDuplicates());
            Assert.False(new[] { 1, 2, 3 }.HasDuplicates());
            // The default string comparison is case-sensitive, so a and A count as different.
            Assert.False(new[] { "a", "A" }.HasDuplicates());
            Assert.True(new[] { "a", "A" }.HasDuplicates(StringComparer.OrdinalIgnoreCase));
        }

        [Fact]
        public void HasDuplicatesRejectsNull()
        {
            Assert.Throws<ArgumentNullException>(() => ((IEnumerable<int>)null).HasDuplicates());
            Assert.Throws<ArgumentNullException>(() => new[] { 1 }.HasDuplicates(null));
        }

        [Fact]
        public void IndexOfFindsTheFirstMatch()
        {
            string item;
            var items = new[] { "a", "bb", "cc" };

            Assert.Equal(1, items.IndexOf(s => s.Length == 2));
            Assert.Equal(2, items.IndexOf(s => s.StartsWith("c"), out item));
            Assert.Equal("cc", item);
            Assert.Equal(-1, items.IndexOf(s => s == "d"));
            // With no match, the out overload still returns -1 and sets the item to its default,
            // null for strings.
            Assert.Equal(-1, items.IndexOf(s => s == "d", out item));
            Assert.Null(item);
        }
    }
}
