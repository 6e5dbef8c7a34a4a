/*
 * A cache that loads missing values through a delegate given at construction. Get checks the cache
 * under the lock, calls the delegate outside the lock on a miss, and stores the result using the
 * version number from the check.
 */
namespace Core.Containers {
	public class SimpleCache<TKey, TValue> : BaseSimpleCache<TKey, TValue>
		where TValue : class {
		public delegate TValue GetObjectDelegate(TKey key);

		private readonly GetObjectDelegate getObjectDelegate;

		public SimpleCache(int cacheSize, int decreaseFactor, GetObjectDelegate getObjectDelegate)
			: base(cacheSize, decreaseFactor) {
			this.getObjectDelegate = getObjectDelegate;
		}

		public SimpleCache(int cacheSize, GetObjectDelegate getObjectDelegate)
			: base(cacheSize) {
			this.getObjectDelegate = getObjectDelegate;
		}

		public TValue Get(TKey key) {
			if (InternalTryGet(key, out var myVersionNumber, out var result)) {
				return result;
			}

			// The delegate runs without the lock, so several callers may load the same key at
			// once. A null result is never stored, and Get then returns null.
			var newObj = this.getObjectDelegate(key);
			return InternalGetOrUpdate(key, myVersionNumber, newObj);
		}
	}
}
