/*
 * Exercises the Jade collection types through their public members: FastBuffer growth and pulling,
 * FrequencyTable weighted picking and batched updates, HistoryBuffer navigation and capacity,
 * StringCollection splitting and joining, and LookupTable set operations. Each test builds its own
 * instances, so no state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class CollectionsTests
    {
        [Fact]
        public void FastBufferAppendsAndPulls()
        {
            var buffer = new FastBuffer(100, 1.5f);
            buffer.Append(Encoding.ASCII.GetBytes(new string('x', 150)));
            buffer.Append(Encoding.ASCII.GetBytes("end"));
            Assert.Equal(153, buffer.Length);
            // The buffer was built with 100 and now holds 153 bytes, so whatever the growth steps,
            // Capacity is expected to be at least 153.
            Assert.True(buffer.Capacity >= 153);

            Assert.Equal(new string('x', 150), Encoding.ASCII.GetString(buffer.Pull(150)));
            buffer.Append(Encoding.ASCII.GetBytes("!"));
            // After the first 150 bytes are pulled, DataCropped is expected to hold only the
            // remaining "end" plus the newly appended "!".
            Assert.Equal("end!", Encoding.ASCII.GetString(buffer.DataCropped));
            // Pulling 10 when only 4 bytes are held is expected to return just those 4 and leave
            // the buffer empty.
            Assert.Equal("end!", Encoding.ASCII.GetString(buffer.Pull(10)));
            Assert.Equal(0, buffer.Length);
            Assert.Throws<InvalidOperationException>(() => new FastBuffer(100, 1.0f));
        }

        [Fact]
        public void FrequencyTablePicksByWeight()
        {
            var table = new FrequencyTable<string>();
            table.Add("rare", 1);
            table.Add("common", 9);
            table.IncrementFrequency("new", 2);
            // Total is the sum of the weights, 1 + 9 + 2 = 12, which shows that IncrementFrequency
            // on an absent item adds it.
            Assert.Equal(12, table.Total);

            var random = new Random(7);
            int common = Enumerable.Range(0, 1200).Count(i => table.Pick(random) == "common");
            // The fixed seed makes the run repeat exactly. At 9 of 12, 1200 picks should give
            // about 900 "common", and the range allows 100 either way.
            Assert.InRange(common, 800, 1000);

            table.BeginUpdate();
            table.Remove("common");
            // Assert.Throws matches the exact type, so Pick must throw a plain Exception while the
            // update is open, not a subclass.
            Assert.Throws<Exception>(() => table.Pick());
            table.EndUpdate();
            // Total is checked only after EndUpdate, at 12 - 9 = 3.
            Assert.Equal(3, table.Total);
            Assert.False(table.Contains("common"));
            Assert.Throws<ArgumentException>(() => table.Add("zero", 0));
        }

        [Fact]
        public void HistoryBufferRecallsEntries()
        {
            var history = new HistoryBuffer();
            Assert.Null(history.CurrentItem);
            history.Add("one");
            history.Add("two");
            // An empty history reads null, but after adds the position sits past the newest entry,
            // which reads as an empty string.
            Assert.Equal(string.Empty, history.CurrentItem);

            history.Up();
            Assert.Equal("two", history.CurrentItem);
            history.Up();
            history.Up();
            // Extra Up calls are expected to stop at the oldest entry rather than wrap around; the
            // Down calls below likewise stop at the empty slot past the newest.
            Assert.Equal("one", history.CurrentItem);
            history.Down();
            history.Down();
            history.Down();
            Assert.Equal(string.Empty, history.CurrentItem);

            history.Capacity = 2;
            history.Add("three");
            history.MoveToStart();
            // With Capacity 2, adding "three" is expected to drop "one", so the start becomes
            // "two".
            Assert.Equal("two", history.CurrentItem);
            history.Clear();
            Assert.Null(history.CurrentItem);
        }

        [Fact]
        public void StringCollectionSplitsAndJoins()
        {
            var parts = StringCollection.FromString("a,B,,c", ',');
            // The empty field between the two commas is kept, giving four parts.
            Assert.Equal(4, parts.Count);
            Assert.Equal("a;B;;c", parts.Join(";"));
            Assert.True(parts.Contains("b", false));
            // The second argument turns on case sensitivity: false lets "b" match "B", and true
            // does not.
            Assert.False(parts.Contains("b", true));
            Assert.Equal(new[] { "a", ",", "b" }, StringCollection.FromStringInclusive("a,b", ','));
            Assert.Equal(new[] { "ab", "cd", "e" }, StringCollection.FromStringCountSplit("abcde", 2));
            // The right-to-left split cuts from the end, so the pieces come out rightmost first
            // and the short piece "a" comes last.
            Assert.Equal(new[] { "de", "bc", "a" }, StringCollection.FromStringCountSplitRTL("abcde", 2));
            Assert.Equal(parts, (StringCollection)parts.Clone());
        }

        [Fact]
        public void LookupTableSetOperations()
        {
            var left = new LookupTable<int>(new[] { 1, 2, 3 });
            var right = new LookupTable<int>(new[] { 2, 3, 4 });

            Assert.True(left[2]);
            Assert.False(left[4]);
            Assert.Equal(new[] { 1 }, left.Subtract(right).ToArray());
            // The intersection is sorted before comparing because its order is not part of what is
            // checked.
            Assert.Equal(new[] { 2, 3 }, left.Intersect(right).ToArray().OrderBy(i => i));
            Assert.True(left.Remove(1));
            Assert.Equal(2, left.Count);
            Assert.Equal(2, LookupTable<string>.FromDictionary(new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }).Count);
        }
    }
}
