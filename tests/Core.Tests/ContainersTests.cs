/*
 * Exercises the container types: a bounded cache that loads on a miss and evicts by hit count, and
 * heap-based priority queues, one of which repositions an item after an in-place change. It also
 * covers dictionaries layered over a parent, live read-only views over collections, and a map from
 * a type to the value of its closest registered base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Containers;
using Xunit;

namespace Core.Tests
{
    public class ContainersTests
    {
        [Fact]
        public void SimpleCacheLoadsOnceAndEvictsTheLeastUsed()
        {
            var loads = new List<int>();
            // The capacity is 2, and the loader records each key it is asked for, so loads lists
            // every miss in order.
            var cache = new SimpleCache<int, string>(2, key => { loads.Add(key); return "v" + key; });

            Assert.Equal("v1", cache.Get(1));
            Assert.Equal("v1", cache.Get(1));
            Assert.Equal("v1", cache.Get(1));
            Assert.Equal("v2", cache.Get(2)); // this lookup decays every hit count by one
            Assert.Equal("v3", cache.Get(3)); // full: 2 has fewer hits than 1 and goes
            // Key 1 kept its place through the eviction, so this is a hit. The next Get(2) is a
            // miss and loads 2 again, giving loads 1, 2, 3, 2 with still only two entries held.
            Assert.Equal("v1", cache.Get(1));
            Assert.Equal("v2", cache.Get(2));
            Assert.Equal(new[] { 1, 2, 3, 2 }, loads);
            Assert.Equal(2, cache.Count);
        }

        [Fact]
        public void PriorityQueuesPopInOrder()
        {
            var heap = new SimplePriorityQueue<int>();
            foreach (var i in new[] { 5, 1, 4, 2, 3 }) heap.Push(i);
            // The clone is independent: emptying heap with five Pops leaves the clone's five items
            // in place.
            var clone = (SimplePriorityQueue<int>)heap.Clone();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(_ => heap.Pop()));
            Assert.Equal(5, clone.Count);

            var items = new[] { new int[] { 3 }, new int[] { 1 }, new int[] { 2 } };
            IMutablePriorityQueue<int[]> mutable = MutablePriorityQueue<int[]>.Synchronized(
                new MutablePriorityQueue<int[]>(Comparer<int[]>.Create((a, b) => a[0].CompareTo(b[0]))));
            foreach (var item in items) mutable.Push(item);
            items[0][0] = 0;
            // The key of items[0] went from 3 to 0 in place, and NotifyChange lets the queue
            // reposition it. After items[1] (key 1) is removed, Pop gives items[0] and then
            // items[2] (key 2).
            mutable.NotifyChange(items[0]);
            mutable.Remove(items[1]);
            Assert.Same(items[0], mutable.Pop());
            Assert.Same(items[2], mutable.Pop());
            Assert.Equal(0, mutable.Count);
        }

        [Fact]
        public void StackedDictionaryLayersOverItsParentWithoutChangingIt()
        {
            var builder = ImmutableStackedDictionaryBuilder.CreateNewDictionary<string, int>();
            builder.Add("a", 1);
            builder.Add("b", 2);
            var bottom = builder.Build();
            builder.Add("c", 3); // after Build: must not show in bottom

            var top = ImmutableStackedDictionaryBuilder.AppendOrChangeDictionary(bottom);
            top.Add("b", 20);
            top.Add("d", 4);
            // The top layer overrides b and adds d over bottom's a and b. So layered holds three
            // keys (a from bottom, b as 20, and d), while bottom still maps b to 2.
            var layered = top.Build();

            Assert.Equal(2, bottom.Count);
            Assert.False(bottom.ContainsKey("c"));
            Assert.Equal(3, layered.Count);
            Assert.Equal(20, layered["b"]);
            Assert.Equal(1, layered["a"]);
            Assert.Equal(2, bottom["b"]);
        }

        [Fact]
        public void ReadOnlyViewsShowTheOwnersChangesAndCopiesDoNot()
        {
            var list = new List<int> { 1 };
            var set = new HashSet<int> { 1, 2 };
            var dictionary = new Dictionary<string, int> { { "a", 1 } };
            var listView = list.AsReadOnlyListView();
            var setView = set.AsReadOnlyHashSetView();
            var dictionaryView = dictionary.AsReadOnlyDictionaryView();
            // Unlike the As...View calls, this constructor takes a snapshot, so the later
            // dictionary["b"] does not show in it.
            var copy = new ReadOnlyDictionary<string, int>(dictionary);

            list.Add(2);
            set.Add(3);
            dictionary["b"] = 2;

            Assert.Equal(2, listView.Count);
            Assert.True(setView.IsSupersetOf(new[] { 1, 3 }));
            // After set.Add(3) the view sees {1, 2, 3}. CreateNewIntersectWith returns a new set,
            // here {2}, and the view keeps its count of 3.
            Assert.True(setView.CreateNewIntersectWith(new[] { 2, 5 }).SetEquals(new[] { 2 }));
            Assert.Equal(3, setView.Count);
            Assert.Equal(2, dictionaryView["b"]);
            Assert.False(copy.ContainsKey("b"));
            Assert.Empty(ReadOnlySetHelper<int>.Empty);
        }

        [Fact]
        public void SortedTypeMapGivesTheMostSpecificRegisteredBase()
        {
            var map = new SortedTypeMap<string>();
            map.Add(typeof(object), "object");
            map.Add(typeof(Stream), "stream");
            map.Add(typeof(MemoryStream), "memory");

            Assert.Equal("memory", map.GetValueForFirstCastableToType(typeof(MemoryStream)));
            Assert.Equal("stream", map.GetValueForFirstCastableToType(typeof(FileStream)));
            Assert.Equal("object", map.GetValueForFirstCastableToType(typeof(string)));

            map.Add(typeof(Exception), "exception");
            map.Add(typeof(Guid), "guid");
            map.Add(typeof(InvalidOperationException), "invalid");
            // ObjectDisposedException derives from InvalidOperationException, which derives from
            // Exception. The most derived registered base wins, even with entries added in mixed
            // order and an unrelated value type among them.
            Assert.Equal("invalid", map.GetValueForFirstCastableToType(typeof(ObjectDisposedException)));
        }
    }
}
