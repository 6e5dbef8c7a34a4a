/*
 * Watches the bagging scale while items are voided from the receipt and decides when the removed
 * weight matches them. On activation it takes the latest SecurityScaleReceiptItemsRemovingEvent
 * from the transaction history. It then builds one ExpectedWeightChange for every combination of
 * distinct basket items that could stand for the removed receipt items. Each poll asks the device
 * for a weight change, measures its size against a fresh bag scale reading, and picks the
 * combination whose summed security weight is within tolerance and closest to it. A match
 * interrupts the pending operation, force-voids the qualifying items, records each removal,
 * confirms the new bag weight offset and signals the context that the weight is reconciled.
 */
using Autofac;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Configurations;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using System.Collections.Generic;
using System.Linq;
using SCO = SelfCheckout.CashRegister;
using Caliburn.Micro;
using ExpectedWeightChangeResult = SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.ExpectedWeightChangeResult;
using ReadWeightResult = SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.ReadWeightResult;

namespace SelfCheckout.GarvoTix.States
{
    internal class VoidItemsMonitoringState : SecurityScaleState
    {
        /// <summary>
        /// Set in OnActivated and published by PublishCustomerEvent. Its items are what the
        /// combinations are built from.
        /// </summary>
        private SecurityScaleReceiptItemsRemovingEvent itemsRemovingEvent;

        /// <summary>
        /// Used here only to learn whether an item is classified as light.
        /// </summary>
        private readonly IWeightManagementService weightManagementService;

        /// <summary>
        /// Filled by PrepareVarietyOfExpectedWeightChanges on activation. When it is left empty,
        /// any measured change counts as expected.
        /// </summary>
        private readonly IList<ExpectedWeightChange> varietyOfExpectedWeightChanges = new List<ExpectedWeightChange>();

        public VoidItemsMonitoringState([NotNull] ISecurityScaleDevice securityScaleDevice, [NotNull] IEventAggregator eventAggregator, [NotNull] LorleRelRegisterService cashRegisterService, [NotNull] IWeightManagementService weightManagementService)
            : base(securityScaleDevice, eventAggregator, cashRegisterService)
        {
            this.weightManagementService = weightManagementService;
        }

        protected override void PublishCustomerEvent([NotNull] ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(EventAggregator, itemsRemovingEvent);
        }

        protected override void OnCheckForWeightChange([NotNull] ISecurityScaleContext context)
        {
            const int deltaWeight = 1;
            ExpectedWeightChangeResult result;
            try
            {
                InProgress = true;
                result = CheckForExpectedWeightChange(deltaWeight);
            }
            finally
            {
                InProgress = false;
            }
            
            // Only a successful check is compared against the combinations. A timeout or an
            // interruption ends this call with no change and no error, and any other status is
            // raised as a device error.
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Success:
                    // The size of the change comes from the check result together with a new bag
                    // scale reading, not from the check alone.
                    var deltaWeightOnComparedToBasketWeight = CalculateDeltaWeight(result);
                    // When no combination matches, nothing is voided, recorded or signalled.
                    if (IsExpectedWeightChange(deltaWeightOnComparedToBasketWeight, out var changedWeightsPermutation))
                    {
                        OnExpectedWeightChanged(context, changedWeightsPermutation);
                    }

                    break;
                case OperationResult.OperationStatusType.FinishedByTimeout:
                case OperationResult.OperationStatusType.OperationInterrupted:
                    break;
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        protected override void OnActivating([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
            // Order matters here, because the combinations are built from the event this call
            // selects.
            AssureReceiptItemRemovedEventSelected(context);
            PrepareVarietyOfExpectedWeightChanges(context);
        }

        protected override void OnDeactivating([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated([NotNull] ISecurityScaleContext context, [NotNull] SecurityScaleEvent @event)
        {
            // Disposes the remove-task signaler on deactivation, if one is set.
            context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
        }

        private ExpectedWeightChangeResult CheckForExpectedWeightChange(int deltaWeight)
        {
            var operationResult = SecurityScaleDevice.CheckForExpectedWeightChange(deltaWeight);
            // The casts here follow the same rule as elsewhere: device and interface enums must
            // share their numeric values.
            return new ExpectedWeightChangeResult
            {
                OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                Errors = Helpers.Converters.Convert(operationResult.Errors),
                Status = (OperationResult.OperationStatusType)operationResult.Status,
                Weight = operationResult.Weight,
                OriginalWeight = operationResult.OriginalWeight
            };
        }

        /// <summary>
        /// Returns the absolute difference between the weight reported by the change check and a
        /// fresh bag scale reading, so the direction does not matter. For example, 1200 and 850
        /// give 350, and so do 850 and 1200.
        /// </summary>
        private int CalculateDeltaWeight(ExpectedWeightChangeResult result)
        {
            var weightResult = GetCurrentBagScaleWeight();
            return System.Math.Abs(result.Weight - weightResult.Weight);
        }

        private ReadWeightResult GetCurrentBagScaleWeight()
        {
            var operationResult = SecurityScaleDevice.GetCurrentBagScaleWeight();
            return new ReadWeightResult
            {
                OperationState = (OperationResult.OperationStateType)operationResult.OperationState,
                Errors = Helpers.Converters.Convert(operationResult.Errors),
                OverloadStatus = (OperationResult.ScalesOverloadStatus)operationResult.OverloadStatus,
                StayToOverload = operationResult.StayToOverload,
                Weight = operationResult.Weight
            };
        }

        private bool IsExpectedWeightChange(int deltaWeight, out ExpectedWeightChange permutation)
        {
            // With no combinations, any change is accepted and an empty combination is returned.
            // OnExpectedWeightChanged then voids and records nothing, and only confirms the offset
            // and signals.
            if (!varietyOfExpectedWeightChanges.Any())
            {
                permutation = new ExpectedWeightChange();
                return true;
            }

            // Keeps the combinations whose whole weight passes the fixed-tolerance check against
            // the measured delta, then takes the nearest one. For example, totals 150, 170 and 180
            // against a delta of 168 give distances 18, 2 and 12, so 170 wins if it passed the
            // filter. Ties keep list order because OrderBy is stable.
            permutation = varietyOfExpectedWeightChanges
                .Where(ewc => WeighingHelpers.IsWeighingForFixedToleranceAcceptable(ewc.WholeBasketWeight, deltaWeight, CalculateAcceptableDeviationInGrams(ewc.WholeBasketWeight)))
                .Select(ewc => new { Distance = System.Math.Abs(ewc.WholeBasketWeight - deltaWeight), Entity = ewc })
                .OrderBy(a => a.Distance)
                .Select(a => a.Entity)
                .FirstOrDefault();

            // Null when no combination passed the tolerance check, which makes the method return
            // false.
            return permutation != null;
        }

        private int CalculateAcceptableDeviationInGrams(int weight)
        {
            // Weights below InitialThreshold get half the global tolerance, rounded down by
            // integer division. For example, with GlobalTolerance 25 and InitialThreshold 100, a
            // total of 80 allows 12 and a total of 300 allows 25.
            if (weight < SecurityScaleDevice.Settings.InitialThreshold)
            {
                return SecurityScaleDevice.Settings.GlobalTolerance / 2;
            }

            return SecurityScaleDevice.Settings.GlobalTolerance;
        }

        private void OnExpectedWeightChanged([NotNull] ISecurityScaleContext context, [NotNull] ExpectedWeightChange permutation)
        {
            // The pending operation is interrupted before any void is forced or any history is
            // written.
            InterruptPendingOperation(context);

            foreach (var wp in permutation.WeightsPermutation)
            {
                // Only three cases force a void on the device: one light item below the threshold,
                // one non-light item at or above it, or several non-light items at or above it.
                // Any other mapping, such as several light items, is only recorded.
                if (IsSingleLightItemBelowThreshold(wp) || IsSingleRegularItemAboveThreshold(wp) || IsMultiRegularItemAboveThreshold(wp))
                {
                    SecurityScaleDevice.ForceVoidItem(wp.RemovedItem.Plu, wp.RemovedItem.Quantity);
                }

                // Every mapping is recorded, whether forced or not, with the security weight of
                // the basket item chosen for it.
                context.UpdateEventHistory(new SecurityScaleReceiptItemRemovedEvent(wp.RemovedItem.Article, wp.RemovedItem.Plu, wp.RemovedItem.Quantity, wp.BasketItem.SecurityWeight));
            }

            // The offset is confirmed only after every forced void, and the context is signalled
            // last.
            SecurityScaleDevice.ConfirmCurrentBagScaleWeightOffset();
            GetCurrentBagScaleWeight();
            context.SignalWeightReconciled();
        }

        /// <summary>
        /// These checks compare the chosen basket item's security weight with InitialThreshold,
        /// while the light classification is looked up by the removed item's PLU.
        /// </summary>
        private bool IsSingleLightItemBelowThreshold(ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity == 1 && IsLocalLightItem(wp.RemovedItem.Plu) && wp.BasketItem.SecurityWeight < SecurityScaleDevice.Settings.InitialThreshold;
        }

        private bool IsSingleRegularItemAboveThreshold(ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity == 1 && !IsLocalLightItem(wp.RemovedItem.Plu) && wp.BasketItem.SecurityWeight >= SecurityScaleDevice.Settings.InitialThreshold;
        }

        private bool IsMultiRegularItemAboveThreshold(ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity > 1 && !IsLocalLightItem(wp.RemovedItem.Plu) && wp.BasketItem.SecurityWeight >= SecurityScaleDevice.Settings.InitialThreshold;
        }

        private void AssureReceiptItemRemovedEventSelected([NotNull] ISecurityScaleContext context)
        {
            // Picks the most recent removing event in the history. Last throws when the history
            // holds none, so such an event must be recorded before this state activates.
            var scoIndexHistoryItem = context.Transaction.GetHistory().Select((eh, idx) => new {Idx = idx, Eh = eh}).Last(a => a.Eh is SecurityScaleReceiptItemsRemovingEvent);
            itemsRemovingEvent = (SecurityScaleReceiptItemsRemovingEvent) scoIndexHistoryItem.Eh;
        }

        private void PrepareVarietyOfExpectedWeightChanges([NotNull] ISecurityScaleContext context)
        {
            // The actual size of all removed item variety will typically be much smaller than its theoretical maximum size bounded by size of basket.
            var varietySizeForLimitedBasketSize = itemsRemovingEvent.Items.Select(i => context.Transaction.Basket.GetBasketItems(i.Plu, i.Quantity).Distinct(new SecurityScaleBasketItemComparer()).Count()).Aggregate((a, x) => a * x);

            // The count is the product of the distinct basket candidates per removed item; for
            // example, 2 and 3 candidates give 6 entries. An item with no candidates makes the
            // product 0 and leaves the list empty. Aggregate without a seed throws when the event
            // holds no items.
            Enumerable.Range(1, varietySizeForLimitedBasketSize).ToList().ForEach(a => varietyOfExpectedWeightChanges.Add(new ExpectedWeightChange()));

            // Fills the entries like a mixed-radix counter. Each removed item's candidate index
            // advances every stride entries and wraps at its count, then stride grows by that
            // count, so each pairing appears once. With A having a1,a2 and B having b1,b2,b3, A
            // fills a1,a2,a1,a2,a1,a2 and B fills b1,b1,b2,b2,b3,b3.
            var stride = 1;
            foreach (var item in itemsRemovingEvent.Items)
            {
                // Uses the same query and comparer as the count above, so the list size matches
                // the factor this item contributed.
                var availableBasketItems = context.Transaction.Basket.GetBasketItems(item.Plu, item.Quantity).Distinct(new SecurityScaleBasketItemComparer()).ToList();
                var idxItem = 0;
                var idxStep = 0;

                foreach (var ewc in varietyOfExpectedWeightChanges)
                {
                    // Each entry's total accumulates its chosen candidates' security weights; for
                    // example, a1 at 100 plus b2 at 60 gives 160.
                    ewc.WholeBasketWeight += availableBasketItems[idxItem].SecurityWeight;
                    ewc.WeightsPermutation.Add(new ExpectedWeightChange.Mapping {RemovedItem = item, BasketItem = availableBasketItems[idxItem]});

                    idxStep++;
                    if (idxStep >= stride)
                    {
                        idxStep = 0;
                        idxItem++;
                    }

                    if (idxItem >= availableBasketItems.Count)
                    {
                        idxItem = 0;
                    }
                }

                stride *= availableBasketItems.Count;
            }
        }

        private bool IsLocalLightItem(string plu)
        {
            // An item counts as light only when the service classifies its PLU as Light.
            return weightManagementService.GetSecurityScaleItem(plu).ItemClassification == SecurityScaleItemClassification.Light;
        }

        /// <summary>
        /// One candidate explanation of the removal. It holds the summed security weight of the
        /// chosen basket items and which basket item stands for each removed receipt item.
        /// </summary>
        private class ExpectedWeightChange
        {
            public class Mapping
            {
                public SecurityScaleReceiptItemsRemovingEvent.Item RemovedItem { get; set; }

                public SecurityScaleBasketItem BasketItem { get; set; }
            }

            public int WholeBasketWeight { get; set; }

            public IList<Mapping> WeightsPermutation { get; }

            public ExpectedWeightChange()
            {
                WeightsPermutation = new List<Mapping>();
            }
        }

        /// <summary>
        /// Treats basket items as duplicates when PLU, quantity and security weight all match, so
        /// identical lines give one candidate. The hash adds the three field hashes, so items that
        /// are equal by this rule also hash alike.
        /// </summary>
        private class SecurityScaleBasketItemComparer : IEqualityComparer<SecurityScaleBasketItem>
        {
            public bool Equals(SecurityScaleBasketItem x, SecurityScaleBasketItem y)
            {
                return x.Plu == y.Plu
                       && x.Quantity == y.Quantity
                       && x.SecurityWeight == y.SecurityWeight;
            }

            public int GetHashCode(SecurityScaleBasketItem x)
            {
                return x.Plu.GetHashCode()
                       + x.Quantity.GetHashCode()
                       + x.SecurityWeight.GetHashCode();
            }
        }
    }
}
