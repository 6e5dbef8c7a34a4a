/*
 * Serves article weight data from the security scale device through a cache, and overlays pending
 * writes so callers see accepted weighings before the device has stored them. Reads go through
 * cache.Get, which on a miss calls the private key-based loader to query the device and map the
 * result; the public reads then run every queued patch on the returned item. SignalWeightAccepted
 * uses the cached classification to decide whether to store a weight, set up a new item or do
 * nothing. It queues a patch and hands the device write to WeightPersistingManager, whose callback
 * drops the patch and invalidates the cache entry. Clear and update operations interrupt the
 * device, write directly and invalidate on success.
 */
using Core.Containers;
using Core.Types;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.GarvoTix.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;

namespace SelfCheckout.GarvoTix.Services
{
    internal class PelvitiaWeightManagementService : IWeightManagementService, IObservable<SecurityScaleItem>
    {
		private readonly ISecurityScaleDevice securityScaleDevice;
		private readonly IEventHistoryUpdater eventHistoryUpdater;
		private readonly WeightPersistingManager weightPersistingManager;

		/// <summary>
		/// Pushes items to subscribers only when RequestWeights is called; Subscribe hands
		/// observers straight to it.
		/// </summary>
		private readonly Subject<SecurityScaleItem> getWeightsObservers;
		/// <summary>
		/// Compared by item code alone (see SecurityScaleItemKey equality). Misses are filled by
		/// the private key-based loader, which never throws and returns an Unknown item on any
		/// device failure.
		/// </summary>
		private readonly SimpleCache<SecurityScaleItemKey, SecurityScaleItem> cache;

		public bool AllowsDataManipulation => true;
		
		/// <summary>
		/// Pending in-memory changes, one for each weighing handed to the persisting strategy. Each
		/// is applied to every item returned by the public reads until its afterStore callback
		/// removes it.
		/// </summary>
		private readonly List<SecurityScaleItemPatch> patches = new List<SecurityScaleItemPatch>();

		/// <summary>
		/// Cache key for an item code; IsWeighingItem only steers how the loader classifies the
		/// item.
		/// </summary>
		private class SecurityScaleItemKey
		{
			[NotNull]
			public string ItemCode { get; }

			public bool IsWeighingItem { get; }

			public SecurityScaleItemKey([NotNull] string itemCode, bool isWeighingItem = false)
			{
				ItemCode = itemCode;
				IsWeighingItem = isWeighingItem;
			}

			/// <summary>
			/// Equality looks at ItemCode alone and treats null and empty codes as equal.
			/// IsWeighingItem is ignored, so two keys with the same code but different flags are
			/// equal, and the invalidations that build a key with the default flag match either
			/// one.
			/// </summary>
			public override bool Equals(object obj)
			{
				var key = obj as SecurityScaleItemKey;

				if (key == null)
					return false;

				if (string.IsNullOrEmpty(ItemCode))
				{
					if (string.IsNullOrEmpty(key.ItemCode))
						return true;
					return false;
				}

				return ItemCode.Equals(key.ItemCode);
			}

			/// <summary>
			/// Hashes the same field that Equals compares, so equal keys always produce equal
			/// hashes.
			/// </summary>
			public override int GetHashCode()
			{
				return ItemCode.GetHashCode();
			}
		}

		/// <summary>
		/// Deferred change to a read item, tagged with a fresh Guid so the afterStore callback can
		/// find and remove exactly the patch it queued, even when two patches hold identical
		/// actions.
		/// </summary>
		private class SecurityScaleItemPatch
		{
			private readonly Action<SecurityScaleItem> doPatch;

			public Guid Id { get; }

			public SecurityScaleItemPatch(Action<SecurityScaleItem> doPatch)
			{
				this.doPatch = doPatch;
				Id = Guid.NewGuid();
			}

			public void Execute(SecurityScaleItem securityScaleItem)
			{
				doPatch(securityScaleItem);
			}
		}

		/// <summary>
		/// Wraps each device write in a Request for the persisting strategy, so the strategy
		/// decides when the write runs; afterStore travels with the request as its completion
		/// callback.
		/// </summary>
		private class WeightPersistingManager
		{
			private readonly IWeightPersistingStrategy weightPersistingStrategy;
			private readonly ISecurityScaleDevice securityScaleDevice;
			private readonly IEventHistoryUpdater eventHistoryUpdater;

			public WeightPersistingManager(
				IWeightPersistingStrategy weightPersistingStrategy,
				ISecurityScaleDevice securityScaleDevice,
				IEventHistoryUpdater eventHistoryUpdater)
			{
				this.weightPersistingStrategy = weightPersistingStrategy;
				this.securityScaleDevice = securityScaleDevice;
				this.eventHistoryUpdater = eventHistoryUpdater;
			}

			public void SetWeight(SignalItemAddRequest @event, int weight, bool isLightItem, Action afterStore)
			{
				weightPersistingStrategy.AddRequest(new Request(() =>
				{
					var storedWeight = weight;
					var storedQuantity = @event.Quantity;
					var storedIsLightItem = isLightItem;

					// When a multi-unit weighing works out to a per-unit weight below the device's
					// initial threshold, it is stored as one unit flagged light. A zero or
					// negative quantity skips the division, and the weighing is stored as given.
					if ((decimal)@event.Quantity > (decimal)Decimal3.Zero)
					{
						var unitWeight = (int)((Decimal3)((decimal)weight / (decimal)@event.Quantity)).ToDBStorageType();
						if (unitWeight < securityScaleDevice.Settings.InitialThreshold)
						{
							storedWeight = unitWeight;
							storedQuantity = Decimal3.One;
							storedIsLightItem = true;
						}
					}

					// The adjusted values, not the raw arguments, go to both the device and the
					// history event so the two agree. History is written only on success; any
					// other status throws.
					var result = securityScaleDevice.SetWeight(@event.ArticlePlu, storedQuantity, storedWeight, @event.Article.WeightTolerancePermille, storedIsLightItem);
					switch (result.Status)
					{
						case SetWeightResult.SetWeightStatus.Success:
							eventHistoryUpdater.UpdateHistory(new SecurityScaleItemCreatedEvent(@event.ArticlePlu, storedQuantity, storedWeight, @event.Article.WeightTolerancePermille, storedIsLightItem));
							break;

						default:
							throw new SecurityScaleDeviceError(result.Errors.Convert());
					}
				}, afterStore));
			}

			public void StoreWeight(SignalItemAddRequest @event, int weight, Action afterStore)
			{
				weightPersistingStrategy.AddRequest(new Request(() =>
				{
					// Adds a weight to an item the device already knows, passing the request's
					// quantity unchanged; history is written only on success.
					var result = securityScaleDevice.StoreWeight(@event.ArticlePlu, @event.Quantity, weight);
					switch (result.Status)
					{
						case StoreWeightResult.StoreWeightStatus.Success:
							eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightCreatedEvent(@event.ArticlePlu, @event.Quantity, weight));
							break;

						default:
							throw new SecurityScaleDeviceError(result.Errors.Convert());
					}
				}, afterStore));
			}
		}

		/// <summary>
		/// Returns the cached item for this code with all pending patches applied. On a cache miss
		/// the key carries the default IsWeighingItem flag, so the item is classified from the
		/// device's light flag alone.
		/// </summary>
		public SecurityScaleItem GetSecurityScaleItem(string itemCode)
        {
			var key = new SecurityScaleItemKey(itemCode);
			var cached = cache.Get(key);

			// Patches run on this new instance, never on the cached object itself.
			var localItem = new SecurityScaleItem(cached);

			patches.ForEach(p => p.Execute(localItem));

			return localItem;
		}

        public SecurityScaleItem GetSecurityScaleItem(SignalItemAddRequest addRequest)
        {
	        // A request with a security weight or weighing expectation makes a cache miss load the
	        // item as Weighing; the out weight is not used here.
	        var weigh = IsWeighingExpectationDefined(addRequest, out var weight);
	        var key = new SecurityScaleItemKey(addRequest.ArticlePlu, weigh);
	        var cached = cache.Get(key);

			var localItem = new SecurityScaleItem(cached);

			patches.ForEach(p => p.Execute(localItem));

			return localItem;
        }

		public IsWeightAcceptableResult IsWeightAcceptable(SignalItemAddRequest addRequest, int weight)
		{
			var localItem = GetSecurityScaleItem(addRequest);
			var storedWeights = localItem.Weights.Where(w => w.Quantity > 0).ToList();

			// Each stored weight is scaled from its own quantity to the requested one.
			var isAcceptable = storedWeights.Any(w => ToleranceVerifier.CanAcceptUnknownWeighing(weight,
				(int)(w.Value * (decimal)addRequest.Quantity / w.Quantity), localItem, addRequest, securityScaleDevice.Settings.GlobalTolerance));
			var mostFrequentWeight = storedWeights.OrderByDescending(w => w.FrequencyCounter).FirstOrDefault();

			return new IsWeightAcceptableResult(isAcceptable, mostFrequentWeight == null ? 0 : (int)(mostFrequentWeight.Value / (decimal)mostFrequentWeight.Quantity));
		}

		public void SignalWeightAccepted(SignalItemAddRequest addRequest, int weight)
		{
			bool weighingExpectationIsDefined = IsWeighingExpectationDefined(addRequest, out int expectedWeight);

			// Requests with a security weight or weighing expectation are never learned, so from
			// here on the key always carries IsWeighingItem false.
			if (weighingExpectationIsDefined) return;

			var initialThreshold = securityScaleDevice.Settings.InitialThreshold;

			var key = new SecurityScaleItemKey(addRequest.ArticlePlu, weighingExpectationIsDefined);
			// The classification comes from the cached item without patches, so a weighing still
			// pending for this code does not change which branch runs.
			var securityScaleItem = cache.Get(key);

			// Known weighed article: only weights at or above the threshold are added to its
			// learned list.
			if (securityScaleItem.ItemClassification == SecurityScaleItemClassification.Regular && weight >= initialThreshold)
			{
				var requestQuantity = addRequest.Quantity;
				var patch = new SecurityScaleItemPatch(ssi => ssi.Weights.Add(new SecurityScaleItemWeight
				{
					Value = weight,
					Quantity = requestQuantity,
					FrequencyCounter = 1,
					UpdateTime = DateTime.Now
				}));
				
				// The patch is queued before the write is handed off, so reads made while the
				// store is pending already include the new weight. The callback removes the patch
				// and invalidates the entry, so the next read reloads what the device actually
				// kept.
				patches.Add(patch);

				weightPersistingManager.StoreWeight(addRequest, weight, () =>
				{
					patches.Remove(patches.First(p => p.Id == patch.Id));
					cache.Invalidate(key);
				});
			}

			// Unknown article: it is learned when it is heavy enough or when exactly one unit was
			// weighed. Example with threshold 50: weight 30 with quantity 1 becomes Light; weight
			// 80 with any quantity becomes Weighing; weight 30 with quantity 2 is ignored.
			if (securityScaleItem.ItemClassification == SecurityScaleItemClassification.Unknown &&
				(weight >= initialThreshold || addRequest.Quantity == Decimal3.One))
			{
				var requestQuantity = addRequest.Quantity;
				var patch = new SecurityScaleItemPatch(ssi =>
				{
					// Uses the same threshold test as the isLightItem argument below. SetWeight
					// may still reduce a heavy multi-unit weighing to a light per-unit entry,
					// which the view shows only after the callback invalidates the entry.
					ssi.ItemClassification = weight < initialThreshold
						? SecurityScaleItemClassification.Light
						: SecurityScaleItemClassification.Regular;

					ssi.Weights.Add(new SecurityScaleItemWeight
					{
						Value = weight,
						Quantity = requestQuantity,
						FrequencyCounter = 1,
						UpdateTime = DateTime.Now
					});
				});

				patches.Add(patch);

				weightPersistingManager.SetWeight(addRequest, weight, weight < initialThreshold, () =>
				{
					patches.Remove(patches.First(p => p.Id == patch.Id));
					cache.Invalidate(key);
				});
			}

			// Light article: only single-unit weighings below the threshold are added, so the
			// patch's quantity of one matches what the device receives.
			if (securityScaleItem.ItemClassification == SecurityScaleItemClassification.Light &&
			    weight < initialThreshold && 
				addRequest.Quantity == Decimal3.One)
			{
				var patch = new SecurityScaleItemPatch(ssi => ssi.Weights.Add(new SecurityScaleItemWeight
				{
					Value = weight,
					Quantity = Decimal3.One,
					FrequencyCounter = 1,
					UpdateTime = DateTime.Now
				}));

				patches.Add(patch);

				weightPersistingManager.StoreWeight(addRequest, weight, () =>
				{
					patches.Remove(patches.First(p => p.Id == patch.Id));
					cache.Invalidate(key);
				});
			}
		}

		public void RequestWeights(string itemCode)
		{
			// Reads through the cache with the pending patches applied, and pushes the result to subscribers.
			var item = GetSecurityScaleItem(itemCode);
			getWeightsObservers.OnNext(item);
		}

		public void ClearWeights(string itemCode)
		{
			// Stops any pending device operation before issuing the clear.
			securityScaleDevice.InterruptPendingOperation();

			var result = securityScaleDevice.ClearWeights(itemCode);
			switch (result.Status)
			{
				case OperationResponse.OperationStatusType.Success:
					eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightsRemovedEvent(itemCode));
					// The entry is invalidated only on success; a failed clear throws and leaves
					// the cached item in place.
					cache.Invalidate(new SecurityScaleItemKey(itemCode));
					break;

				default:
					throw new SecurityScaleDeviceError(result.Errors.Convert());
			}
		}

		/// <summary>
		/// Removes only the weight entry matching this quantity and weight, using the same
		/// interrupt, history and invalidate steps as the whole-item clear.
		/// </summary>
		public void ClearWeights(string itemCode, Decimal3 quantity, int weight)
		{
			securityScaleDevice.InterruptPendingOperation();

			var result = securityScaleDevice.ClearWeights(itemCode, quantity, weight);
			switch (result.Status)
			{
				case OperationResponse.OperationStatusType.Success:
					eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightsRemovedEvent(itemCode, quantity, weight));
					cache.Invalidate(new SecurityScaleItemKey(itemCode));
					break;

				default:
					throw new SecurityScaleDeviceError(result.Errors.Convert());
			}
		}
		
		/// <summary>
		/// Same interrupt, write, history and invalidate sequence as ClearWeights, applied to the
		/// item's tolerance.
		/// </summary>
		public void ClearTolerance(string itemCode)
		{
			securityScaleDevice.InterruptPendingOperation();

			var result = securityScaleDevice.ClearTolerance(itemCode);
			switch (result.Status)
			{
				case OperationResponse.OperationStatusType.Success:
					eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyToleranceEvent(itemCode));
					cache.Invalidate(new SecurityScaleItemKey(itemCode));
					break;

				default:
					throw new SecurityScaleDeviceError(result.Errors.Convert());
			}
		}

		/// <summary>
		/// Writes the given tolerance and records it in the history event; the next read reloads
		/// the item from the device.
		/// </summary>
		public void UpdateTolerance(string itemCode, int tolerance)
		{
			securityScaleDevice.InterruptPendingOperation();

			var result = securityScaleDevice.UpdateTolerance(itemCode, tolerance);
			switch (result.Status)
			{
				case OperationResponse.OperationStatusType.Success:
					eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyToleranceEvent(itemCode, tolerance));
					cache.Invalidate(new SecurityScaleItemKey(itemCode));
					break;

				default:
					throw new SecurityScaleDeviceError(result.Errors.Convert());
			}
		}

		/// <summary>
		/// Sets the device's light flag directly; after invalidation, the next read reclassifies
		/// the item through TransformToSecurityScaleItem.
		/// </summary>
		public void UpdateLightItem(string itemCode, bool newLightItemValue)
		{
			securityScaleDevice.InterruptPendingOperation();

			var result = securityScaleDevice.UpdateLightItemFlag(itemCode, newLightItemValue);
			switch (result.Status)
			{
				case OperationResponse.OperationStatusType.Success:
					eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyClassificationEvent(itemCode, newLightItemValue));
					cache.Invalidate(new SecurityScaleItemKey(itemCode));
					break;

				default:
					throw new SecurityScaleDeviceError(result.Errors.Convert());
			}
		}

		public PelvitiaWeightManagementService(
			IWeightPersistingStrategy weightPersistingStrategy,
			ISecurityScaleDevice securityScaleDevice,
			IEventHistoryUpdater eventHistoryUpdater)
		{
			this.getWeightsObservers = new Subject<SecurityScaleItem>();

			this.securityScaleDevice = securityScaleDevice;
			this.eventHistoryUpdater = eventHistoryUpdater;

			// The method group resolves to the private key-based loader, which fills cache misses.
			cache = new SimpleCache<SecurityScaleItemKey, SecurityScaleItem>(
				5000,
				1,
				GetSecurityScaleItem
			);

			this.weightPersistingManager = new WeightPersistingManager(
				weightPersistingStrategy,
				securityScaleDevice,
				eventHistoryUpdater
			);
		}

		public IDisposable Subscribe(IObserver<SecurityScaleItem> observer)
		{
			return getWeightsObservers.Subscribe(observer);
		}

		/// <summary>
		/// Cache loader. Every failure path yields an Unknown item with an empty weight list: a
		/// non-success status, a null item list, no matching code, or any exception, including more
		/// than one match in SingleOrDefault. Reads therefore never surface a device error.
		/// </summary>
		private SecurityScaleItem GetSecurityScaleItem(SecurityScaleItemKey key)
		{
			try
			{
				var result = securityScaleDevice.GetWeights(key.ItemCode);

				if (result.Status != OperationResponse.OperationStatusType.Success)
				{
					return new SecurityScaleItem
					{
						ItemCode = key.ItemCode,
						ItemClassification = SecurityScaleItemClassification.Unknown,
						Weights = new List<SecurityScaleItemWeight>()
					};
				}
				
				if (result.Items == null)
				{
					return new SecurityScaleItem
					{
						ItemCode = key.ItemCode,
						ItemClassification = SecurityScaleItemClassification.Unknown,
						Weights = new List<SecurityScaleItemWeight>()
					};
				}

				var item = result.Items.SingleOrDefault(i => i.ItemCode == key.ItemCode);

				if (item == null)
				{
					return new SecurityScaleItem
					{
						ItemCode = key.ItemCode,
						ItemClassification = SecurityScaleItemClassification.Unknown,
						Weights = new List<SecurityScaleItemWeight>()
					};
				}

				return TransformToSecurityScaleItem(item, key.IsWeighingItem);
			}
			catch (Exception)
			{
				return new SecurityScaleItem
				{
					ItemCode = key.ItemCode,
					ItemClassification = SecurityScaleItemClassification.Unknown,
					Weights = new List<SecurityScaleItemWeight>()
				};
			}
		}

		/// <summary>
		/// Light only when the device flags the item light and the key does not mark it weighing;
		/// every other case ends as Weighing, so Unknown is never returned. Example: IsLightItem
		/// true with isWeighingItem true gives Weighing.
		/// </summary>
		private static SecurityScaleItem TransformToSecurityScaleItem(GetWeightsResult.StoredItem item, bool isWeighingItem)
		{
			var itemClassification = SecurityScaleItemClassification.Unknown;

			if (item.IsLightItem)
			{
				itemClassification = SecurityScaleItemClassification.Light;
			}

			if (!item.IsLightItem | isWeighingItem)
			{
				itemClassification = SecurityScaleItemClassification.Regular;
			}

			return new SecurityScaleItem
			{
				ItemCode = item.ItemCode,
				Tolerance = item.Tolerance,
				ItemClassification = itemClassification,
				Weights = new List<SecurityScaleItemWeight>(item.Weights.Select(w => new SecurityScaleItemWeight
				{
					Value = w.Value,
					Quantity = (Decimal3)w.Quantity,
					FrequencyCounter = w.FrequencyCounter,
					UpdateTime = w.UpdateTime
				}))
			};
		}

		private static bool IsWeighingExpectationDefined(SignalItemAddRequest signalItemAddRequest, out int weight)
		{
			// The security weight is checked first; when it is absent, the weighing-item check
			// runs and its out value is the one returned.
			if (signalItemAddRequest.HasSecurityWeight(out weight)) return true;
			return signalItemAddRequest.IsWeighingItem(out weight);
		}
	}
}
