/*
 * Exposes an ICollection as an IReadOnlyCollection by forwarding enumeration and Count to it. Only
 * a reference is kept, so later changes to the wrapped collection show through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Containers.DebugViews;

namespace Core.Containers
{
	[DebuggerDisplay("Count = {Count}")]
	[DebuggerTypeProxy(typeof(ReadOnlyCollectionDebugView<>))]
	public class ReadOnlyCollectionView<T> : IReadOnlyCollection<T>
	{
		private readonly ICollection<T> _wrappedCollection;

		public ReadOnlyCollectionView(ICollection<T> wrappedCollection)
		{
			if(wrappedCollection == null)
			{
				throw new ArgumentException("wrappedCollection");
			}
			_wrappedCollection = wrappedCollection;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _wrappedCollection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)_wrappedCollection).GetEnumerator();
		}

		public int Count
		{
			get
			{
				return _wrappedCollection.Count;
			}
		}
	}
}
