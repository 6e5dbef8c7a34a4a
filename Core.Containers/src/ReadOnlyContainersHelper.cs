/*
 * Gives one shared empty read-only list and dictionary per generic type argument, each created by
 * its static field initializer.
 */
using System.Collections.Generic;

namespace Core.Containers
{
	public static class ReadOnlyContainersHelper<T>
	{
		public static readonly IReadOnlyList<T> Empty = new ReadOnlyList<T>((IEnumerable<T>)new List<T>(1));
	}

	public static class ReadOnlyContainersHelper<TKey,TValue>
	{
		public static readonly IReadOnlyDictionary<TKey, TValue> Empty = new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>(1));
	}
}
