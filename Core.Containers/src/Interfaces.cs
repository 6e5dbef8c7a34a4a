/*
 * The interfaces that the queues, the stacked dictionary builders and the set view implement, and
 * IReadOnlySet, which net48 does not have.
 */
using System.Collections.Generic;

namespace Core.Containers
{
    /// <summary>
    /// Peek returns the top item and Pop returns and removes it; MutablePriorityQueue throws from
    /// both when Count is 0.
    /// </summary>
    public interface IPriorityQueue<T>
    {
        int Count { get; }
        void Push(T item);
        T Pop();
        T Peek();
        void Clear();
    }

    /// <summary>
    /// An item whose ordering changes in place must be reported through NotifyChange or
    /// NotifyChangeByIndex so the order is restored; in MutablePriorityQueue the index is
    /// zero-based.
    /// </summary>
    public interface IMutablePriorityQueue<T> : IPriorityQueue<T>
    {
        void NotifyChange(T item);
        void Remove(T item);
        void NotifyChangeByIndex(int index);
    }

    public interface IImmutableStackedDictionaryBuilder<TKey, TValue>
    {
        void Add(TKey key, TValue value);
        void Add(IEnumerable<KeyValuePair<TKey, TValue>> pairs);
        ImmutableStackedDictionary<TKey, TValue> Build();
    }

    /// <summary>
    /// Holds the query half of ISet&lt;T&gt;: each comparison takes any sequence of items and only
    /// reports whether the relation holds.
    /// </summary>
    public interface IReadOnlySet<T> : IReadOnlyCollection<T>
    {
        bool Contains(T item);
        bool IsSubsetOf(IEnumerable<T> other);
        bool IsProperSubsetOf(IEnumerable<T> other);
        bool IsSupersetOf(IEnumerable<T> other);
        bool IsProperSupersetOf(IEnumerable<T> other);
        bool Overlaps(IEnumerable<T> other);
        bool SetEquals(IEnumerable<T> other);
    }
}
