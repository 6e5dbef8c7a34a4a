// Stand-in for the java.util and java.util.concurrent classes of the Java class library that the
// IKVM-converted cash-management client (com.wn.retail.cm.posif) calls: lists, enum sets in declaration order, a hash
// map, Arrays.toString, Date with Java's text form, and a semaphore.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
    }

    public interface Collection
    {
        bool add(object o);
        int size();
        Iterator iterator();
    }

    public interface List : Collection
    {
        object get(int index);
    }

    public interface Map
    {
        object get(object key);
        object put(object key, object value);
        bool containsKey(object key);
    }

    public abstract class AbstractCollection : java.lang.Object, Collection
    {
        internal abstract IEnumerable<object> Items { get; }
        public abstract bool add(object o);
        public int size() { return Items.Count(); }
        /// <summary>
        /// Iterates a copy taken now, so later changes never throw ConcurrentModificationException
        /// as they do in Java, and next past the end throws ArgumentOutOfRangeException rather than
        /// NoSuchElementException.
        /// </summary>
        public Iterator iterator() { return new ItemIterator(Items.ToList()); }

        public override string toString()
        {
            return "[" + string.Join(", ", Items.Select(java.lang.Formatter.Text)) + "]";
        }

        private sealed class ItemIterator : Iterator
        {
            private readonly List<object> items;
            private int index;

            internal ItemIterator(List<object> items) { this.items = items; }
            public bool hasNext() { return index < items.Count; }
            public object next() { return items[index++]; }
        }
    }

    public class ArrayList : AbstractCollection, List
    {
        private readonly List<object> items = new List<object>();

        public ArrayList() { }

        public ArrayList(Collection c)
        {
            for (Iterator i = c.iterator(); i.hasNext();) items.Add(i.next());
        }

        internal override IEnumerable<object> Items { get { return items; } }

        public override bool add(object o)
        {
            items.Add(o);
            return true;
        }

        public object get(int index)
        {
            if (index < 0 || index >= items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            return items[index];
        }
    }

    /// <summary>A set of constants of one enum class, iterated in declaration order.</summary>
    public class EnumSet : AbstractCollection
    {
        private readonly java.lang.Class elementType;
        private readonly SortedDictionary<int, java.lang.Enum> elements = new SortedDictionary<int, java.lang.Enum>();

        private EnumSet(java.lang.Class elementType) { this.elementType = elementType; }

        public static EnumSet noneOf(java.lang.Class elementType) { return new EnumSet(elementType); }

        public static EnumSet allOf(java.lang.Class elementType)
        {
            EnumSet set = new EnumSet(elementType);
            foreach (java.lang.Enum e in elementType.EnumConstants()) set.add(e);
            return set;
        }

        internal override IEnumerable<object> Items { get { return elements.Values; } }

        public override bool add(object o)
        {
            // A null element gives NullReferenceException here, where Java throws
            // NullPointerException.
            java.lang.Enum e = (java.lang.Enum)o;
            if (!elementType.Equals(e.getClass())) throw new java.lang.ClassCastException(e.getClass() + " != " + elementType);
            if (elements.ContainsKey(e.ordinal())) return false;
            elements[e.ordinal()] = e;
            return true;
        }
    }

    public class HashMap : java.lang.Object, Map
    {
        /// <summary>
        /// A null key makes Dictionary throw ArgumentNullException here, while Java's HashMap
        /// accepts null keys.
        /// </summary>
        private readonly Dictionary<object, object> entries = new Dictionary<object, object>();

        public object get(object key)
        {
            object value;
            return entries.TryGetValue(key, out value) ? value : null;
        }

        public object put(object key, object value)
        {
            object old = get(key);
            entries[key] = value;
            return old;
        }

        public bool containsKey(object key) { return entries.ContainsKey(key); }
    }

    public static class Arrays
    {
        public static string toString(object[] a)
        {
            return a == null ? "null" : "[" + string.Join(", ", a.Select(java.lang.Formatter.Text)) + "]";
        }

        public static string toString(bool[] a)
        {
            return a == null ? "null" : "[" + string.Join(", ", a.Select(b => b ? "true" : "false")) + "]";
        }
    }

    public class Date : java.lang.Object
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly long time;

        public Date() : this((long)(DateTime.UtcNow - Epoch).TotalMilliseconds) { }
        public Date(long time) { this.time = time; }

        public long getTime() { return time; }

        internal DateTime ToLocalDateTime() { return Epoch.AddMilliseconds(time).ToLocalTime(); }

        /// <summary>Java's form, e.g. "Fri Dec 18 11:30:05 UTC 2026".</summary>
        public override string toString()
        {
            DateTime t = ToLocalDateTime();
            TimeZoneInfo zone = TimeZoneInfo.Local;
            // On Windows these are long names such as "W. Europe Standard Time", not Java's short
            // IDs like CET.
            string name = zone.IsDaylightSavingTime(t) ? zone.DaylightName : zone.StandardName;
            return t.ToString("ddd MMM dd HH:mm:ss ", CultureInfo.InvariantCulture) + name + t.ToString(" yyyy", CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj) { return obj is Date && ((Date)obj).time == time; }
        public override int GetHashCode() { return time.GetHashCode(); }
    }
}

namespace java.util.concurrent
{
    public class Semaphore : java.lang.Object
    {
        private readonly System.Threading.SemaphoreSlim permits;

        public Semaphore(int permits) { this.permits = new System.Threading.SemaphoreSlim(permits); }

        public void acquire()
        {
            try { permits.Wait(); }
            catch (System.Threading.ThreadInterruptedException) { throw new java.lang.InterruptedException(); }
        }

        public bool tryAcquire() { return permits.Wait(0); }

        public void release() { permits.Release(); }
    }
}
