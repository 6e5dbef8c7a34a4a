/*
 * Maps types to values and keeps the entries sorted so that a subclass always comes before its
 * base classes. This lets GetValueForFirstCastableToType return the value of the most specific
 * registered type that a key equals or derives from. Lookups by exact type scan the list, and Add
 * sorts the whole list again after every insert. The indexer returns null for a missing type, and
 * its setter adds a new entry or replaces an existing one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Containers
{
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof (SortedTypeMap<>.DebugView))]
    public class SortedTypeMap<TValue> : IEnumerable<SortedTypeMap<TValue>.SortedTypeListDictionaryEntry> where TValue: class
    {
        /// <summary>
        /// Sorted by TypeComparer after every Add; GetValueForFirstCastableToType depends on that
        /// order.
        /// </summary>
        private readonly List<SortedTypeListDictionaryEntry> values = new List<SortedTypeListDictionaryEntry>();

        //==================================================
        public int Count
        {
            get { return values.Count; }
        }


        //--------------------------------------------------
        public void Add(Type key, TValue value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key", "Key cannot be null!");
            }

            // Adding a type that is already present throws instead of replacing its value.
            if (Contains(key))
            {
                throw new ArgumentException("Type " + key.FullName + " is already in SortedTypeMap!", "key");
            }

            values.Add(new SortedTypeListDictionaryEntry(key, value));
            // For example, adding object and then string sorts string first, because string
            // derives from object.
            values.Sort(TypeComparer.Instance);
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator<SortedTypeListDictionaryEntry> IEnumerable<SortedTypeListDictionaryEntry>.GetEnumerator()
        {
            return values.GetEnumerator();
        }


        //--------------------------------------------------
  
        public bool Contains(Type type)
        {
            return IndexOf(type) != -1;
        }

        public int IndexOf(Type type)
        {
            for (var i = 0; i < values.Count; i++)
            {
                // Only the exact type matches here; base types are not considered.
                if (values[i].Key == type)
                    return i;
            }
            return -1;
        }


        //--------------------------------------------------
        public TValue this[Type key]
        {
            get
            {
                if (key == null)
                    throw new ArgumentNullException("key", "Key cannot be null!");

                var index = IndexOf(key);
                // A missing type gives null rather than an exception.
                return index == -1 
                    ? null 
                    : values[index].Value;
            }
            set
            {
                if (key == null)
                    throw new ArgumentNullException("key", "Key cannot be null!");

                var index = IndexOf(key);
                if (index == -1)
                {
                    // A new key goes through Add, so the list is sorted again.
                    Add(key, value);
                }
                else
                {
                    // Replaces the value in place; the order depends only on keys, so no sort is
                    // needed.
                    values[index].Value = value;
                }
            }
        }

      

        //==================================================
        public SortedTypeListDictionaryEntry GetEntry(int index)
        {
            return values[index];
        }

        //--------------------------------------------------
        public void Clear()
        {
            values.Clear();
        }


        //==================================================
        public TValue GetValueForFirstCastableToType (Type key)
        {
            // The first match in sorted order is the most specific one. With entries for string
            // and object, string returns string's value and int returns object's value. Interfaces
            // are never matched by IsSubclassOf, and a null key throws NullReferenceException.
            foreach (var pair in values)
            {
                if (key.IsSubclassOf(pair.Key) || key == pair.Key)
                {
                    return pair.Value;
                }
            }

            return null;
        }

        //==================================================
        class TypeComparer : IComparer<SortedTypeListDictionaryEntry>
        {
            public static readonly TypeComparer Instance = new TypeComparer();


            //-----------------------------------------------------------
            public int Compare(SortedTypeListDictionaryEntry x, SortedTypeListDictionaryEntry y)
            {
                if (x == null)
                {
                    if (y == null)
                    {
                        return 0;
                    }
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }

                var type1 = x.Key;
                var type2 = y.Key;

                // A subclass sorts before its base class, so more specific types are found first.
                if (type1.IsSubclassOf(type2))
                {
                    return -1;
                }

                if (type2.IsSubclassOf(type1))
                {
                    return +1;
                }

                // Other types are ordered by inheritance depth, deepest first, and then by full
                // name, which gives a fixed order.
                var depthCompare = Depth(type2).CompareTo(Depth(type1));
                if (depthCompare != 0)
                {
                    return depthCompare;
                }
                return String.CompareOrdinal(type1.FullName, type2.FullName);
            }

            private static int Depth(Type type)
            {
                var depth = 0;
                for (var t = type.BaseType; t != null; t = t.BaseType)
                {
                    depth++;
                }
                return depth;
            }
        }

        //==================================================
        [DebuggerDisplay("[{Key}, {Value}]")]
        public class SortedTypeListDictionaryEntry
        {
            public readonly Type Key;
            /// <summary>
            /// Left writable so that the indexer setter can replace a value without rebuilding the
            /// entry.
            /// </summary>
            public TValue Value;

            //--------------------------------------------------
            internal SortedTypeListDictionaryEntry(Type key, TValue value)
            {
                Key = key;
                Value = value;
            }
        }

        //==================================================
        private class DebugView
        {
            private readonly SortedTypeMap<TValue> _sortedTypeMap;

            //-----------------------------------------------------------
            public DebugView(SortedTypeMap<TValue> sortedTypeMap)
            {
                _sortedTypeMap = sortedTypeMap;
            }

            //==================================================
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public SortedTypeListDictionaryEntry[] Items
            {
                get
                {
                    var pairs = new SortedTypeListDictionaryEntry[_sortedTypeMap.Count];
                    // Copies the entries into a new array so the debugger shows the current
                    // contents.
                    _sortedTypeMap.values.CopyTo(pairs);
                    return pairs;
                }
            }
        }
    }
}
