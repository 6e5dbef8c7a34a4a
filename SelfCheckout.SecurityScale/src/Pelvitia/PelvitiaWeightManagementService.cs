/*
 * Reads and updates item weight data kept on the security scale device. Device reads go through a
 * cache whose loader maps every failure to an unclassified item, and each read returns a new item
 * with the pending patches applied. SignalWeightAccepted learns weights from accepted weighings.
 * It adds a patch so reads show the new weight at once, and it queues a device write with the
 * persisting strategy. Once that write is stored or abandoned, the patch is removed and the cache
 * entry is invalidated, so the next read comes from the device. The clear and update methods write
 * to the device directly and record each change in the event history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Pelvitia.Helpers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using Core.Containers;
using Core.Types;

namespace SelfCheckout.SecurityScale.Pelvitia
{
    internal class PelvitiaWeightManagementService : IWeightManagementService, IObservable<SecurityScaleItem>
    {
        /// <summary>
        /// Passes RequestWeights results to observers registered through Subscribe.
        /// </summary>
        private readonly Subject<SecurityScaleItem> getWeightsObservers = new Subject<SecurityScaleItem>();
        private readonly ISecurityScaleDevice securityScaleDevice;
        private readonly IEventHistoryUpdater eventHistoryUpdater;
        private readonly WeightPersistingManager weightPersistingManager;
        private readonly SimpleCache<SecurityScaleItemKey, SecurityScaleItem> cache;
        /// <summary>
        /// Overlays for weights that were accepted but not yet written by the persisting strategy;
        /// each one is removed by its own afterStore callback, matched by Id.
        /// </summary>
        private readonly List<SecurityScaleItemPatch> patches = new List<SecurityScaleItemPatch>();

        public PelvitiaWeightManagementService(
            IWeightPersistingStrategy weightPersistingStrategy,
            ISecurityScaleDevice securityScaleDevice,
            IEventHistoryUpdater eventHistoryUpdater)
        {
            this.securityScaleDevice = securityScaleDevice;
            this.eventHistoryUpdater = eventHistoryUpdater;
            
            // Cache misses are loaded through the private key-based GetSecurityScaleItem overload.
            cache = new SimpleCache<SecurityScaleItemKey, SecurityScaleItem>
                (5000, 1, GetSecurityScaleItem);

            weightPersistingManager = new WeightPersistingManager(weightPersistingStrategy, securityScaleDevice,
                eventHistoryUpdater);
        }

        public SecurityScaleItem GetSecurityScaleItem(string itemCode)
        {
            // The key has IsWeighingItem false, so if the entry is loaded through it, a device
            // light-item flag maps to LightItem.
            var key = new SecurityScaleItemKey(itemCode);
            var localItem = new SecurityScaleItem(cache.Get(key));
            // Patches run in insertion order on the new instance, so a read includes weights still
            // waiting to be persisted.
            patches.ForEach(p => p.Execute(localItem));
            return localItem;
        }

        public SecurityScaleItem GetSecurityScaleItem(SignalItemAddRequest addRequest)
        {
            // A request with Weight above zero marks the key as weighing, which makes the loader
            // classify the item as Item even when the device flags it as light.
            var key = new SecurityScaleItemKey(addRequest.ArticlePlu, addRequest.Weight > 0);
            var localItem = new SecurityScaleItem(cache.Get(key));
            patches.ForEach(p => p.Execute(localItem));
            return localItem;
        }

        public void SignalWeightAccepted(SignalItemAddRequest addRequest, int weight)
        {
            // A request that carries its own Weight is weighed goods, and nothing is learned from
            // it.
            if (addRequest.Weight > 0)
            {
                // weighed goods - the weight is known already
                return;
            }

            
            // InitialThreshold divides light items from regular ones: an item weighing at or above
            // it counts as Item.
            var threshold = securityScaleDevice.Settings.InitialThreshold;
            var key = new SecurityScaleItemKey(addRequest.ArticlePlu, addRequest.Weight > 0);
            // The decision uses the cached device view without patches. The three checks below
            // test different values of this one classification, so at most one branch runs.
            var item = cache.Get(key);

            // Known regular item: a weighing at or above the threshold is added as another sample.
            // With threshold 5, a weight of 120 is learned and a weight of 3 is ignored.
            if (item.ItemClassification == SecurityScaleItemClassification.Item && weight >= threshold)
            {
                var quantity = addRequest.Quantity;
                var patch = new SecurityScaleItemPatch(ssi =>
                {
                    ssi.Weights.Add(new SecurityScaleItemWeight
                    {
                        Value = weight,
                        Quantity = quantity,
                        FrequencyCounter = 1,
                        UpdateTime = DateTime.Now
                    });
                });
                // The patch is added before the write is queued, so reads show the sample
                // immediately. The callback removes exactly this patch and drops the cache entry,
                // so the next load reads what the device now holds.
                patches.Add(patch);

                weightPersistingManager.StoreWeight(addRequest, weight, 
                    () =>
                    {
                        patches.Remove(patches.First(p => p.Id == patch.Id));
                        cache.Invalidate(key);
                    });
            }

            // Unclassified item: a record is created when the weight reaches the threshold or the
            // quantity is one. With threshold 5, quantity one and weight 3 give LightItem; weight
            // 8 at any quantity gives Item; weight 3 at quantity two learns nothing.
            if (item.ItemClassification == SecurityScaleItemClassification.NotSet)
            {
                if (weight >= threshold || addRequest.Quantity == Decimal3.One)
                {
                    var quantity = addRequest.Quantity;
                    var patch = new SecurityScaleItemPatch(ssi =>
                    {
                        ssi.ItemClassification = weight < threshold
                            ? SecurityScaleItemClassification.LightItem
                            : SecurityScaleItemClassification.Item;
                        ssi.Weights.Add(new SecurityScaleItemWeight
                        {
                            Value = weight,
                            Quantity = quantity,
                            FrequencyCounter = 1,
                            UpdateTime = DateTime.Now
                        });
                    });
                    patches.Add(patch);

                    // SetWeight may still write a single-piece light record if the per-piece
                    // weight falls below the threshold, so the device can end up differing from
                    // this patch.
                    weightPersistingManager.SetWeight(addRequest, weight, weight < threshold, 
                        () =>
                        {
                            patches.Remove(patches.First(p => p.Id == patch.Id));
                            cache.Invalidate(key);
                        });
                }
            }

            // Light items learn only single-piece weighings below the threshold.
            if (item.ItemClassification == SecurityScaleItemClassification.LightItem
                && weight < threshold
                && addRequest.Quantity == Decimal3.One
            )
            {
                var patch = new SecurityScaleItemPatch(ssi =>
                {
                    ssi.Weights.Add(new SecurityScaleItemWeight
                    {
                        Value = weight,
                        Quantity = Decimal3.One,
                        FrequencyCounter = 1,
                        UpdateTime = DateTime.Now
                    });
                });
                patches.Add(patch);

                weightPersistingManager.StoreWeight(addRequest, weight, 
                    () =>
                    {
                        patches.Remove(patches.First(p => p.Id == patch.Id));
                        cache.Invalidate(key);
                    });
            }
        }

        public void RequestWeights(string itemCode)
        {
            // The result goes out through the observable rather than a return value, so
            // subscribers receive the patched item.
            var securityScaleItem = GetSecurityScaleItem(itemCode);
            getWeightsObservers.OnNext(securityScaleItem);
        }

        public void ClearWeights(string itemCode)
        {
            // Each device operation below first interrupts any pending device operation. On
            // success the change is recorded in the event history and the cached entry is
            // invalidated, so the next read reloads it. On failure the device errors are converted
            // and thrown as SecurityScaleDeviceError, and both history and cache are left
            // untouched.
            securityScaleDevice.InterruptPendingOperation();
            var result = securityScaleDevice.ClearWeights(itemCode);
            if (result.Status == OperationResponse.OperationStatusType.Success)
            {
                eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightsRemovedEvent(itemCode));
                cache.Invalidate(new SecurityScaleItemKey(itemCode));
            }
            else
            {
                throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
            }
        }

        public void ClearWeights(string itemCode, Decimal3 quantity, int weight)
        {
            securityScaleDevice.InterruptPendingOperation();
            // Same sequence as the single-argument overload, passing the quantity and weight to
            // both the device and the history event.
            var result = securityScaleDevice.ClearWeights(itemCode, quantity, weight);
            if (result.Status == OperationResponse.OperationStatusType.Success)
            {
                eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightsRemovedEvent(itemCode, quantity, weight));
                cache.Invalidate(new SecurityScaleItemKey(itemCode));
            }
            else
            {
                throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
            }
        }

        public void ClearTolerance(string itemCode)
        {
            securityScaleDevice.InterruptPendingOperation();
            // Same interrupt, write, record and invalidate sequence; this history event carries no
            // tolerance value.
            var result = securityScaleDevice.ClearTolerance(itemCode);
            if (result.Status == OperationResponse.OperationStatusType.Success)
            {
                eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyToleranceEvent(itemCode));
                cache.Invalidate(new SecurityScaleItemKey(itemCode));
            }
            else
            {
                throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
            }
        }

        public void UpdateTolerance(string itemCode, int tolerance)
        {
            securityScaleDevice.InterruptPendingOperation();
            // Same sequence; the new tolerance goes to both the device and the history event.
            var result = securityScaleDevice.UpdateTolerance(itemCode, tolerance);
            if (result.Status == OperationResponse.OperationStatusType.Success)
            {
                eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyToleranceEvent(itemCode, tolerance));
                cache.Invalidate(new SecurityScaleItemKey(itemCode));
            }
            else
            {
                throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
            }
        }

        public void UpdateLightItem(string itemCode, bool newLightItemValue)
        {
            securityScaleDevice.InterruptPendingOperation();
            // Same sequence for the light-item flag, which the history records as a classification
            // change.
            var result = securityScaleDevice.UpdateLightItemFlag(itemCode, newLightItemValue);
            if (result.Status == OperationResponse.OperationStatusType.Success)
            {
                eventHistoryUpdater.UpdateHistory(new SecurityScaleItemModifyClassificationEvent(itemCode, newLightItemValue));
                cache.Invalidate(new SecurityScaleItemKey(itemCode));
            }
            else
            {
                throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
            }
        }

        public IDisposable Subscribe(IObserver<SecurityScaleItem> observer)
        {
            return getWeightsObservers.Subscribe(observer);
        }
        
        /// <summary>
        /// Cache loader. Every failure path returns an item with NotSet classification and empty
        /// weights: a non-success status, a null Items list, no stored item with this code, or any
        /// exception. The exception case includes SingleOrDefault finding more than one match.
        /// Callers never get null, and a device error looks the same as an unknown item.
        /// </summary>
        private SecurityScaleItem GetSecurityScaleItem(SecurityScaleItemKey key)
        {
            try
            {
                var response = securityScaleDevice.GetWeights(key.ItemCode);
                if (response.Status != OperationResponse.OperationStatusType.Success)
                {
                    return new SecurityScaleItem
                    {
                        ItemCode = key.ItemCode,
                        ItemClassification = SecurityScaleItemClassification.NotSet,
                        Weights = new List<SecurityScaleItemWeight>()
                    };
                }

                // item not found
                if (response.Items == null)
                {
                    return new SecurityScaleItem
                    {
                        ItemCode = key.ItemCode,
                        ItemClassification = SecurityScaleItemClassification.NotSet,
                        Weights = new List<SecurityScaleItemWeight>()
                    };
                }

                var sind = response.Items.SingleOrDefault(item => item.ItemCode == key.ItemCode);
                if (sind == null)
                {
                    return new SecurityScaleItem
                    {
                        ItemCode = key.ItemCode,
                        ItemClassification = SecurityScaleItemClassification.NotSet,
                        Weights = new List<SecurityScaleItemWeight>()
                    };
                }

                return TransformToSecurityScaleItem(sind, key.IsWeighingItem);
            }
            catch (Exception)
            {
                return new SecurityScaleItem
                {
                    ItemCode = key.ItemCode,
                    ItemClassification = SecurityScaleItemClassification.NotSet,
                    Weights = new List<SecurityScaleItemWeight>()
                };
            }
        }

        /// <summary>
        /// A light-flagged item becomes LightItem unless the key marks it as weighing, in which
        /// case it becomes Item. An item without the flag is always Item, so NotSet is never
        /// returned from here.
        /// </summary>
        private static SecurityScaleItem TransformToSecurityScaleItem(
            GetWeightsResult.StoredItem sind, bool isWeighingItem)
        {
            SecurityScaleItemClassification classification = SecurityScaleItemClassification.NotSet;
            if (sind.IsLightItem)
                classification = SecurityScaleItemClassification.LightItem;

            if (!sind.IsLightItem | isWeighingItem)
                classification = SecurityScaleItemClassification.Item;

            return new SecurityScaleItem
            {
                ItemCode = sind.ItemCode,
                Tolerance = sind.Tolerance,
                ItemClassification = classification,
                Weights = new List<SecurityScaleItemWeight>(
                    sind.Weights.Select(w => new SecurityScaleItemWeight
                    {
                        Value = w.Value,
                        Quantity = (Decimal3)w.Quantity,
                        FrequencyCounter = w.FrequencyCounter,
                        UpdateTime = w.UpdateTime
                    }))
            };
        }

        /// <summary>
        /// Equals and GetHashCode use only ItemCode, so keys for the same code with different
        /// IsWeighingItem values compare equal. Equals also treats null and empty codes as equal to
        /// each other.
        /// </summary>
        private class SecurityScaleItemKey
        {
            public string ItemCode { get; }
            public bool IsWeighingItem { get; }

            public SecurityScaleItemKey(string itemCode, bool isWeighingItem = false)
            {
                ItemCode = itemCode;
                IsWeighingItem = isWeighingItem;
            }

            public override bool Equals(object obj)
            {
                var key = obj as SecurityScaleItemKey;
                if (key == null)
                    return false;

                if (String.IsNullOrEmpty(ItemCode))
                {
                    if (String.IsNullOrEmpty(key.ItemCode))
                        return true;
                    else return false;
                }

                return ItemCode.Equals(key.ItemCode);
            }

            public override int GetHashCode()
            {
                return ItemCode.GetHashCode();
            }
        }

        private class SecurityScaleItemPatch
        {
            /// <summary>
            /// A new Guid for each patch lets the removal callback find this exact patch among
            /// others that do the same thing.
            /// </summary>
            public Guid Id { get; }

            private readonly Action<SecurityScaleItem> doPatch;

            public SecurityScaleItemPatch(Action<SecurityScaleItem> doPatch)
            {
                this.doPatch = doPatch;

                Id = Guid.NewGuid();
            }

            public void Execute(SecurityScaleItem securityScaleItem)
            {
                doPatch.Invoke(securityScaleItem);
            }
        }

        /// <summary>
        /// Wraps device writes into Request objects for the persisting strategy; nothing reaches
        /// the device until the strategy calls DoStore.
        /// </summary>
        private class WeightPersistingManager
        {
            private readonly IWeightPersistingStrategy weightPersistingStrategy;
            private readonly ISecurityScaleDevice securityScaleDevice;
            private readonly IEventHistoryUpdater eventHistoryUpdater;

            public WeightPersistingManager(IWeightPersistingStrategy weightPersistingStrategy,
                ISecurityScaleDevice securityScaleDevice,
                IEventHistoryUpdater eventHistoryUpdater)
            {
                this.weightPersistingStrategy = weightPersistingStrategy;
                this.securityScaleDevice = securityScaleDevice;
                this.eventHistoryUpdater = eventHistoryUpdater;
            }

            /// <summary>
            /// Creates the device record for an unclassified item. A failed write throws out of
            /// DoStore, where the strategy handles it. afterStore is handed to the strategy and
            /// runs when the request is stored or abandoned.
            /// </summary>
            public void SetWeight(SignalItemAddRequest @event, int weight, bool isLightItem, Action afterStore)
            {
                weightPersistingStrategy.AddRequest(new Request(
                    doStore: () =>
                    {
                        var w = weight;
                        var q = @event.Quantity;
                        var lt = isLightItem;

                        // if the quantity is > 0 then the weight is converted to the weight of one piece
                        if (@event.Quantity > Decimal3.Zero)
                        {
                            // The per-piece weight is the weight divided by the quantity, passed
                            // through Decimal3 storage form. If it falls below the threshold, the
                            // record is written as one piece with that weight and the light flag,
                            // even when the combined weighing reached the threshold.
                            var singleItemWeight = (int)((Decimal3)(weight / (decimal)@event.Quantity)).ToDBStorageType();
                            if (singleItemWeight < securityScaleDevice.Settings.InitialThreshold)
                            {
                                w = singleItemWeight;
                                q = Decimal3.One;
                                lt = true;
                            }
                        }



                        // The tolerance comes from the article's permille setting.
                        var result = securityScaleDevice.SetWeight( @event.ArticlePlu, q, w, @event.Article.WeightTolerancePermille, lt );
                        if (result.Status == SetWeightResult.SetWeightStatus.Success)
                        {
                            // The history event carries the values actually written, after any
                            // per-piece conversion.
                            eventHistoryUpdater.UpdateHistory(new SecurityScaleItemCreatedEvent(@event.ArticlePlu, 
                                q, w,
                                @event.Article.WeightTolerancePermille,
                                lt));
                        }
                        else
                        {
                            throw new SecurityScaleDeviceError(Converters.Convert(result.Errors));
                        }
                    }, 
                    afterStoredOrAbandoned: afterStore));
            }

            /// <summary>
            /// Adds one weighing sample to an existing record, with the request quantity unchanged,
            /// and records it in the history on success.
            /// </summary>
            public void StoreWeight(SignalItemAddRequest @event, int weight, Action afterStore)
            {
                weightPersistingStrategy.AddRequest(new Request(
                    doStore: () =>
                    {
                        var request = securityScaleDevice.StoreWeight(@event.ArticlePlu, @event.Quantity, weight);
                        if (request.Status == StoreWeightResult.StoreWeightStatus.Success)
                        {
                            eventHistoryUpdater.UpdateHistory(new SecurityScaleItemWeightCreatedEvent(@event.ArticlePlu, @event.Quantity, weight));
                        }
                        else
                        {
                            throw new SecurityScaleDeviceError(Converters.Convert(request.Errors));
                        }
                    }, 
                    afterStoredOrAbandoned: afterStore));
            }
        }
    }
}
