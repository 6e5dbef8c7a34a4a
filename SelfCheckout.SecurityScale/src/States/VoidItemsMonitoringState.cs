/*
 * Reconciles the bagging scale after items are voided from the receipt. On activation it takes the
 * newest removing event and builds every combination of distinct basket lines that the removed
 * items could match, each with its summed security weight. Each check asks the controller for a
 * weight change; on success or timeout, the absolute change is compared with every combination.
 * The closest combination within tolerance is applied: some items are force-voided, a removed
 * event is recorded per item, the scale weight is confirmed and reconciliation is signalled.
 * Device disconnects, interruptions and an inactive device just keep waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Contracts.Events;
using SelfCheckout.SecurityScale.Interactions;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using Decimal3 = Core.Types.Decimal3;

namespace SelfCheckout.SecurityScale.States
{
    internal class VoidItemsMonitoringState : SecurityScaleState
    {
        private SecurityScaleReceiptItemsRemovingEvent itemsRemovingEvent;
        /// <summary>
        /// All candidate combinations, filled in OnActivated. When the list is empty, any reading
        /// is accepted.
        /// </summary>
        private readonly IList<ExpectedWeightChange> varietyOfExpectedWeightChanges = new List<ExpectedWeightChange>();

        protected override void PublishCustomerEvent(SecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(context.EventAggregator, itemsRemovingEvent);
        }

        protected override void OnCheckForWeightChange(SecurityScaleContext context)
        {
            ExpectedWeightChangeResult result;
            try
            {
                InProgress = true;
                result = context.WeighingController.CheckForExpectedWeightChange(context.Transaction.Basket, context.ScaleRealWeight, 1);
            }
            finally
            {
                InProgress = false;
            }
            switch (result.Status)
            {
                // A timeout is handled like success, so the reading is matched against the
                // combinations even when the controller timed out.
                case OperationResult.OperationStatusType.Timeout:
                case OperationResult.OperationStatusType.Success:
                    var deltaWeight = CalculateDeltaWeight(context, result);
                    ExpectedWeightChange permutation;
                    if (IsExpectedWeightChange(context, deltaWeight, out permutation))
                    {
                        OnExpectedWeightChanged(context, permutation);
                    }
                    break;
                case OperationResult.OperationStatusType.DeviceNotConnected:
                case OperationResult.OperationStatusType.DeviceDisconnected:
                case OperationResult.OperationStatusType.Interrupted:
                    break;
                case OperationResult.OperationStatusType.DeviceInactiveState:
                    break;
                default:
                    throw new SecurityScaleDeviceError(result.Errors);
            }
        }

        protected override void OnActivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            // The removing event must be chosen first, because the combinations are built from its
            // items.
            AssureReceiptItemRemovedEventSelected(context);
            PrepareVarietyOfExpectedWeightChanges(context);
        }

        protected override void OnDeactivating(SecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(SecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
        }

        /// <summary>
        /// Absolute gap between the controller's reported weight and a fresh bag reading, so 1000
        /// and 640 give 360.
        /// </summary>
        private int CalculateDeltaWeight(SecurityScaleContext context, ExpectedWeightChangeResult result)
        {
            var readWeightResult = context.WeighingController.GetCurrentBagScaleWeight(context.Transaction.Basket);
            return Math.Abs(result.Weight - readWeightResult.Weight);
        }

        /// <summary>
        /// With no combinations, every reading matches and an empty combination is returned.
        /// Otherwise, combinations that WeighingHelpers accepts against their total weight with the
        /// allowed deviation are kept, and the one nearest the delta wins; OrderBy is stable, so
        /// ties keep build order. Example: totals 350 and 380 with a delta of 360 both pass, and
        /// 350 wins at 10 away. Returns false when none fits.
        /// </summary>
        private bool IsExpectedWeightChange(SecurityScaleContext context, int deltaWeight, out ExpectedWeightChange permutation)
        {
            if (!varietyOfExpectedWeightChanges.Any())
            {
                permutation = new ExpectedWeightChange();
                return true;
            }
            permutation = varietyOfExpectedWeightChanges
                .Where(ewc => WeighingHelpers.IsWeighingForFixedToleranceAcceptable(
                    ewc.WholeBasketWeight,
                    deltaWeight,
                    CalculateAcceptableDeviationInGrams(context, ewc.WholeBasketWeight))
                )
                .Select(ewc => new
                {
                    Distance = Math.Abs(ewc.WholeBasketWeight - deltaWeight),
                    Entity = ewc
                })
                .OrderBy(a => a.Distance)
                .Select(a => a.Entity)
                .FirstOrDefault();
            return permutation != null;
        }

        /// <summary>
        /// Totals under InitialThreshold get half the global tolerance, using integer division: a
        /// tolerance of 20 gives 10, and 15 gives 7.
        /// </summary>
        private int CalculateAcceptableDeviationInGrams(SecurityScaleContext context, int weight)
        {
            return weight < context.WeighingController.Settings.InitialThreshold ? 
                context.WeighingController.Settings.GlobalTolerance / 2 : 
                context.WeighingController.Settings.GlobalTolerance;
        }

        /// <summary>
        /// Force-voids only a single light item under the threshold, or a regular item at or above
        /// it, whether single or multiple. Other lines, such as a light item at or above the
        /// threshold, are only recorded. Every line still gets a removed event with its basket
        /// security weight. The bag reading taken after confirmation is discarded.
        /// </summary>
        private void OnExpectedWeightChanged(SecurityScaleContext context, ExpectedWeightChange permutation)
        {
            InterruptPendingOperation(context);
            foreach (var weightsPermutationItem in permutation.WeightsPermutation)
            {
                if (IsSingleLightItemBelowThreshold(context, weightsPermutationItem) ||
                    IsSingleRegularItemAboveThreshold(context, weightsPermutationItem) ||
                    IsMultiRegularItemAboveThreshold(context, weightsPermutationItem))
                {
                    context.WeighingController.ForceVoidItem(weightsPermutationItem.RemovedItem.Plu, weightsPermutationItem.RemovedItem.Quantity);
                }
                context.UpdateEventHistory(new SecurityScaleReceiptItemRemovedEvent(
                    weightsPermutationItem.RemovedItem.Article,
                    weightsPermutationItem.RemovedItem.Plu,
                    weightsPermutationItem.RemovedItem.Quantity,
                    weightsPermutationItem.BasketItem.SecurityWeight));
            }
            context.WeighingController.ConfirmScalesWeight();
            context.WeighingController.GetCurrentBagScaleWeight(context.Transaction.Basket);
            context.SignalWeightReconciled();
        }

        private bool IsSingleLightItemBelowThreshold(SecurityScaleContext context, ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity == Decimal3.One &&
                   IsLocalLightItem(context, wp.RemovedItem.Plu) &&
                   wp.BasketItem.SecurityWeight < context.WeighingController.Settings.InitialThreshold;
        }

        private bool IsSingleRegularItemAboveThreshold(SecurityScaleContext context, ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity == Decimal3.One &&
                   !IsLocalLightItem(context, wp.RemovedItem.Plu) &&
                   !(wp.BasketItem.SecurityWeight < context.WeighingController.Settings.InitialThreshold);
        }
        
        private bool IsMultiRegularItemAboveThreshold(SecurityScaleContext context, ExpectedWeightChange.Mapping wp)
        {
            return wp.RemovedItem.Quantity > Decimal3.One &&
                   !IsLocalLightItem(context, wp.RemovedItem.Plu) &&
                   !(wp.BasketItem.SecurityWeight < context.WeighingController.Settings.InitialThreshold);
        }

        /// <summary>
        /// Searches the whole history, not just its tail. Last throws InvalidOperationException
        /// when no removing event exists.
        /// </summary>
        private void AssureReceiptItemRemovedEventSelected(SecurityScaleContext context)
        {
            var lastRemovingEvent = context.Transaction.GetHistory()
                .Select((eh, idx) => new { Idx = idx, Eh = eh })
                .Last(a => a.Eh is SecurityScaleReceiptItemsRemovingEvent);
            itemsRemovingEvent = lastRemovingEvent.Eh as SecurityScaleReceiptItemsRemovingEvent;
        }
        
        /// <summary>
        /// The count is the product of distinct candidate lines per removed item. An item with no
        /// candidates makes it zero and leaves the list empty, and an empty Items list makes
        /// Aggregate throw.
        /// </summary>
        private void PrepareVarietyOfExpectedWeightChanges(SecurityScaleContext context)
        {
            var count = itemsRemovingEvent.Items
                .Select(i => context.Transaction.Basket.GetBasketItems(i.Plu, i.Quantity)
                    .Distinct(new SecurityScaleBasketItemComparer())
                    .Count())
                .Aggregate((a, x) => a * x);

            Enumerable.Range(1, count)
                .ToList()
                .ForEach(a => varietyOfExpectedWeightChanges.Add(new ExpectedWeightChange()));

            // Fills the combinations in mixed-radix order: for each item the index advances every
            // stride entries and wraps, then stride grows by that item's candidate count. Example:
            // if A has a1, a2 and B has b1, b2, b3, there are six entries; A fills a1, a2, a1, a2,
            // a1, a2 and B fills b1, b1, b2, b2, b3, b3, so each pair appears once.
            var stride = 1;
            foreach (var i in itemsRemovingEvent.Items)
            {
                // Must return the same lines as the counting query above, so that the indexes stay
                // within the list.
                var basketItems = context.Transaction.Basket.GetBasketItems(i.Plu, i.Quantity)
                    .Distinct(new SecurityScaleBasketItemComparer())
                    .ToList();
                var j = 0;
                var step = 0;
                foreach (var expectedWeightChange in varietyOfExpectedWeightChanges)
                {
                    expectedWeightChange.WholeBasketWeight += basketItems[j].SecurityWeight;
                    expectedWeightChange.WeightsPermutation.Add(new ExpectedWeightChange.Mapping
                    {
                        RemovedItem = i,
                        BasketItem = basketItems[j]
                    });
                    step++;
                    if (step >= stride)
                    {
                        step = 0;
                        j++;
                    }

                    if (j >= basketItems.Count)
                    {
                        j = 0;
                    }
                }

                stride *= basketItems.Count;
            }
        }

        /// <summary>
        /// The classification comes from the weight management service by PLU, not from the basket
        /// line.
        /// </summary>
        private bool IsLocalLightItem(SecurityScaleContext context, string plu)
        {
            return context.WeightManagementService.GetSecurityScaleItem(plu).ItemClassification ==
                                SecurityScaleItemClassification.Light;
        }

        private class ExpectedWeightChange
        {
            public int WholeBasketWeight { get; set; }

            public IList<Mapping> WeightsPermutation { get; }

            public ExpectedWeightChange()
            {
                WeightsPermutation = new List<Mapping>();
            }

            public class Mapping
            {
                public SecurityScaleReceiptItemsRemovingEvent.Item RemovedItem { get; set; }

                public SecurityScaleBasketItem BasketItem { get; set; }
            }
        }

        /// <summary>
        /// Lines equal in PLU, quantity and security weight count as one candidate, so identical
        /// lines don't multiply the combinations. The hash sums the same three fields, so equal
        /// lines hash alike.
        /// </summary>
        private class SecurityScaleBasketItemComparer : IEqualityComparer<SecurityScaleBasketItem>
        {
            public bool Equals(SecurityScaleBasketItem x, SecurityScaleBasketItem y)
            {
                return x.Plu == y.Plu &&
                       x.Quantity == y.Quantity &&
                       x.SecurityWeight == y.SecurityWeight;
            }

            public int GetHashCode(SecurityScaleBasketItem x)
            {
                return x.Plu.GetHashCode() + x.Quantity.GetHashCode() + x.SecurityWeight.GetHashCode();
            }
        }
    }
}
