/*
 * A cache of limited size that stores one element per key under a single lock and counts a hit
 * each time a key is found. A dictionary finds elements by key. When the cache is full, one
 * element is popped from a priority queue ordered by CacheElementComparer (hit count, then last
 * hit time). The dictionary and the queue must always hold the same elements. Derived classes call
 * InternalTryGet first, compute a value outside the lock on a miss, then pass it to
 * InternalGetOrUpdate along with the version number the first call returned. Every
 * decreaseFrequency+2 lookups, all hit counts are lowered by decreaseFactor so that old popularity
 * fades.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Containers {
	public abstract class BaseSimpleCache<TKey, TValue>
		where TValue : class {
		#region Protected consts, init

		private readonly int maxCacheSize;
		private readonly int decreaseFrequency;
		private readonly int decreaseFactor;

		private int decreaseCount;
		private double inCacheCount;
		private double questionsCount;
		private readonly object modifyCacheLock = new object();

		private readonly Dictionary<TKey, CacheElement> keyToCacheElementMap;
		private readonly MutablePriorityQueue<CacheElement> cacheElementQueue;
		private int versionNumber;

		/// <summary>
		/// This chains to the single-size constructor for all other setup, then replaces both the
		/// factor and the frequency. The frequency always uses the logarithmic formula: a size of
		/// 100 gives 1 + (int)(100 * 0.693 / 4.605) = 1 + 15 = 16.
		/// </summary>
		private protected BaseSimpleCache(int cacheSize, int decreaseFactor) : this(cacheSize) {
			this.decreaseFactor = decreaseFactor;
			this.maxCacheSize = cacheSize;
			this.decreaseFrequency = 1 + (int) (this.maxCacheSize * Math.Log(2) / Math.Log(this.maxCacheSize));
		}

		private protected BaseSimpleCache(int cacheSize) {
			this.maxCacheSize = cacheSize;
			if (this.maxCacheSize > 1024) {
				// Large caches decay less often relative to their size: for 4096, ln 2 / ln 4096
				// is 1/12, so the value is 1 + 341 = 342.
				this.decreaseFrequency = 1 + (int) (this.maxCacheSize * Math.Log(2) / Math.Log(this.maxCacheSize));
			} else {
				// Small caches use half the size: 100 gives 51.
				this.decreaseFrequency = 1 + this.maxCacheSize / 2;
			}

			this.decreaseFactor = 1;

			this.decreaseCount = 0;
			this.Count = 0;
			this.MaxNumberOfHits = 0;
			this.inCacheCount = 0;
			this.questionsCount = 0;
			this.keyToCacheElementMap = new Dictionary<TKey, CacheElement>();
			this.cacheElementQueue = new MutablePriorityQueue<CacheElement>(new CacheElementComparer());
		}

		#endregion

		#region protected methods

		private protected bool InternalTryGet(TKey key, out int myVersionNumber, out TValue value) {
			CacheElement cacheElement;
			bool result;
			lock (this.modifyCacheLock) {
				++this.questionsCount;

				// decreaseCount counts up to decreaseFrequency+1 and the next call decays, so with
				// a frequency of 51 the decay runs on every 53rd lookup.
				if (this.decreaseCount > this.decreaseFrequency) {
					this.decreaseCount = 0;
					this.MaxNumberOfHits = 0;
					// Each count is lowered but never below 1. The queue is told about each
					// change, and MaxNumberOfHits is rebuilt from the lowered counts.
					foreach (var x in this.keyToCacheElementMap.Values) {
						x.Decrease(this.decreaseFactor);
						this.cacheElementQueue.NotifyChange(x);
						if (x.NumberOfHits > this.MaxNumberOfHits) {
							this.MaxNumberOfHits = x.NumberOfHits;
						}
					}
				} else {
					++this.decreaseCount;
				}

				// This lookup itself records the hit and raises the element's count.
				cacheElement = InternalGetFromCache(key, out var foundButNeedsRefresh);
				if (cacheElement != null && !foundButNeedsRefresh) {
					value = cacheElement.Value;
					// The version is only needed after a miss, so a hit returns 0.
					myVersionNumber = 0;
					result = true;
				} else {
					// A miss or a stale element takes a new version number. Any Invalidate call or
					// other miss before InternalGetOrUpdate raises versionNumber, and
					// InternalGetOrUpdate then sees a mismatch.
					myVersionNumber = ++this.versionNumber;
					value = default(TValue);
					result = false;
				}
			}

			return result;
		}

		private protected TValue InternalGetOrUpdate(TKey key, int myVersionNumber, TValue newValue) {
			CacheElement cacheElement;
			TValue data;
			lock (this.modifyCacheLock) {
				// Looked up again because the lock was released after InternalTryGet and another
				// caller may have stored or removed the key in between.
				this.keyToCacheElementMap.TryGetValue(key, out cacheElement);
				var foundButNeedsRefresh = cacheElement != null && cacheElement.NeedsRefresh;

				if (cacheElement != null) {
					// If the version moved since InternalTryGet, the element is marked for
					// refresh. foundButNeedsRefresh was read before this mark, so this call can
					// still return the cached value, and a later lookup will see the mark.
					if (myVersionNumber != this.versionNumber) {
						Invalidate(key);
					}

					if (!foundButNeedsRefresh) {
						data = cacheElement.Value;
						return data;
					}

					//need to update cache element
					if (newValue != null) {
						// Replaces the value and removes one pending invalidation; two Invalidate
						// calls need two refreshes before NeedsRefresh turns false.
						cacheElement.SetNewValueAfterInvalidation(newValue);
						data = cacheElement.Value;
						return data;
					}

					// A stale element with no new value is taken out of both the queue and the
					// map, keeping their counts equal.
					cacheElement.NotifyRemoval();
					this.cacheElementQueue.Remove(cacheElement);
					this.keyToCacheElementMap.Remove(key);
					--this.Count;
					Debug.Assert(this.keyToCacheElementMap.Count == this.cacheElementQueue.Count, "SimpleCache inconsistency detected!");

					return default(TValue);
				} else {
					if (newValue == null) {
						return default(TValue);
					}

					// Below capacity the count grows; at capacity one element is popped from the
					// queue and dropped from the map, so Count stays at maxCacheSize.
					if (this.Count < this.maxCacheSize) {
						++this.Count;
					} else {
						var toRemove = this.cacheElementQueue.Pop();
						this.keyToCacheElementMap.Remove(toRemove.Key);
					}

					cacheElement = new CacheElement(key, newValue);
					this.keyToCacheElementMap[key] = cacheElement;
					this.cacheElementQueue.Push(cacheElement);

					// A new element starts with 1 hit, so this only raises MaxNumberOfHits when
					// the cache was empty or fully decayed.
					if (cacheElement.NumberOfHits > this.MaxNumberOfHits) {
						this.MaxNumberOfHits = cacheElement.NumberOfHits;
					}

					// Example: InternalTryGet returned version 5 and another caller then
					// invalidated, making it 6; the value just loaded may be out of date, so it is
					// stored but marked for refresh.
					if (myVersionNumber != this.versionNumber) {
						Invalidate(key);
					}

					data = newValue;
				}
			}

			return data;
		}

		#endregion

		#region public method

		public void Invalidate(TKey key) {
			lock (this.modifyCacheLock) {
				// The version rises even when the key is absent, so every pending load started
				// before this call, for any key, sees a mismatch.
				++this.versionNumber;
				if (this.keyToCacheElementMap.ContainsKey(key)) {
					this.keyToCacheElementMap[key].Invalidate();
				}
			}
		}

		public void Clear() {
			lock (this.modifyCacheLock) {
				// Only the contents and Count are reset; versionNumber, MaxNumberOfHits and the
				// hit-rate counters keep their values.
				this.keyToCacheElementMap.Clear();
				this.cacheElementQueue.Clear();
				this.decreaseCount = 0;
				this.Count = 0;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Kept by hand in step with the map's size by the insert, evict and remove steps.
		/// </summary>
		public int Count { get; private set; } = 0;

		public int MinNumberOfHits {
			get {
				lock (this.modifyCacheLock) {
					if (this.cacheElementQueue.Count > 0) {
						return this.cacheElementQueue.Peek().NumberOfHits;
					}

					return 0;
				}
			}
		}

		public int MaxNumberOfHits { get; private set; }

		public double HitRate {
			get {
				// questionsCount is a whole number stored as a double, so this test means at least
				// one question; 3 hits in 4 questions gives 0.75.
				if (this.questionsCount >= 0.1) {
					return this.inCacheCount / this.questionsCount;
				}

				return 0.0;
			}
		}

		#endregion

		#region Private methods

		private CacheElement InternalGetFromCache(TKey key, out bool foundButNeedsRefresh) {
			foundButNeedsRefresh = false;
			// Every successful lookup counts as a hit, updates the last hit time and tells the
			// queue, so an element moves in the queue each time it is found.
			if (this.keyToCacheElementMap.ContainsKey(key)) {
				var cacheElement = this.keyToCacheElementMap[key];
				++this.inCacheCount;
				cacheElement.Hit();
				if (cacheElement.NumberOfHits > this.MaxNumberOfHits) {
					this.MaxNumberOfHits = cacheElement.NumberOfHits;
				}

				this.cacheElementQueue.NotifyChange(cacheElement);

				if (cacheElement.NeedsRefresh) {
					foundButNeedsRefresh = true;
				}

				return cacheElement;
			}

			return null;
		}

		#endregion

		#region internal claases

		internal class CacheElement {
			private readonly TKey key;

			/// <summary>
			/// Counts Invalidate calls not yet answered by SetNewValueAfterInvalidation.
			/// </summary>
			private int needsRefreshCounter;

			public CacheElement(TKey key, TValue value) {
				Debug.Assert(key != null, "SimpleCache: CacheElement: Key cannot be null");
				this.key = key;
				this.Value = value;
				this.NumberOfHits = 1;
				this.LastHitTime = DateTime.Now;
			}

			public DateTime LastHitTime { get; private set; }

			public int NumberOfHits { get; private set; }

			public TValue Value { get; private set; }

			public TKey Key => this.key;

			public bool NeedsRefresh => this.needsRefreshCounter > 0;

			public void Hit() {
				++this.NumberOfHits;
				this.LastHitTime = DateTime.Now;
			}

			public void Decrease() {
				if (this.NumberOfHits > 1) {
					--this.NumberOfHits;
				}
			}

			/// <summary>
			/// Clamps at 1: 3 hits lowered by 5 gives 1.
			/// </summary>
			public void Decrease(int valueParam) {
				this.NumberOfHits -= valueParam;
				if (this.NumberOfHits < 1) {
					this.NumberOfHits = 1;
				}
			}

			public void Invalidate() {
				++this.needsRefreshCounter;
			}

			public void NotifyRemoval() {
				// Sets the count to -1 and the time to the minimum value right before the element
				// is removed from the queue.
				this.NumberOfHits = -1;
				this.LastHitTime = DateTime.MinValue;
			}

			public void SetNewValueAfterInvalidation(TValue valueParam) {
				this.Value = valueParam;
				--this.needsRefreshCounter;
			}

			public override string ToString() {
				return "LastHitTime: " + this.LastHitTime + "; NumberOfHits: " + this.NumberOfHits + "; NeedsRefreshCounter: " + this.needsRefreshCounter + "; Key: " + this.key + "; Value: "+this.Value+";";
			}
		}

		/// <summary>
		/// Orders elements by fewer hits first, then by the earlier last hit time; nulls come
		/// first. For example, 2 hits against 5 hits returns -3.
		/// </summary>
		internal class CacheElementComparer : IComparer<CacheElement> {
			public int Compare(CacheElement x, CacheElement y) {
				if (x == null) {
					if (y == null) {
						return 0;
					}

					return -1;
				}

				if (y == null) {
					return 1;
				}

				var hitsDiff = x.NumberOfHits - y.NumberOfHits;
				if (hitsDiff != 0) {
					return hitsDiff;
				}

				if (x.LastHitTime < y.LastHitTime) {
					return -1;
				}

				if (x.LastHitTime > y.LastHitTime) {
					return 1;
				}

				return 0;
			}
		}

		#endregion
	}
}
