/*
 * Waits for the scale to confirm that voided receipt items have been taken off. On activation it
 * finds the latest items-removing event in the transaction history and builds every combination of
 * basket items that could match the removed lines, each with its total security weight. Each check
 * takes the gap between the monitor's last reported weight and the basket weight. It picks the
 * combination whose total lies within tolerance and closest to the gap, records one removed event
 * per line with the chosen basket item's weight, and signals reconciliation. Until a combination
 * fits, checks change nothing.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Interactions;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.UniversalController.Configurations;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class VoidItemsMonitoringState : SecurityScaleState
    {
        #region Private Fields

        /// <summary>
        /// Set in OnActivated, before any check runs PublishCustomerEvent.
        /// </summary>
        private SecurityScaleReceiptItemsRemovingEvent itemsRemovingEvent;

        /// <summary>
        /// One entry per candidate combination, filled once in OnActivated.
        /// </summary>
        private readonly IList<ExpectedWeightChange> varietyOfExpectedWeightChanges = new List<ExpectedWeightChange>();

        #endregion

        #region Constructors

        public VoidItemsMonitoringState(
            [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] CashRegister.LorleRelRegisterService cashRegisterService,
            [NotNull] ScaleMonitor scaleMonitor)
            : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
        {
        }

        #endregion

        #region IScaleState implementation

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
            EventsHelper.PublishCustomerEvent(EventAggregator, itemsRemovingEvent);
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            ExpectedWeightChangeResult result;

            try
            {
                InProgress = true;

                // Check for expected weight change
                result = CheckForExpectedWeightChange(context.ScaleRealWeight, 1);
            }
            finally
            {
                InProgress = false;
            }

            // If there is expected weight change then send for validation
            switch (result.Status)
            {
                case OperationResult.OperationStatusType.Success:
                case OperationResult.OperationStatusType.ItemNotFound:
                    {
                        // Unsigned gap between the last reported weight and the basket, which
                        // still holds the voided items: a reading of 828 against a basket of 1000
                        // gives 172.
                        var deltaWeight = CalculateDeltaWeight(context, result);

                        ExpectedWeightChange permutation;

                        if (IsExpectedWeightChange(deltaWeight, out permutation))
                        {
                            OnExpectedWeightChanged(context, permutation);
                        }
                    }

                    break;
            }
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            AssureReceiptItemRemovedEventSelected(context);

            PrepareVarietyOfExpectedWeightChanges(context);
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            context.ScoStateRemoveTaskCompletionSignaler?.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only a difference below minDeltaWeight gives ItemNotFound; the returned weight is always
        /// the last reported one.
        /// </summary>
        private ExpectedWeightChangeResult CheckForExpectedWeightChange(
            int originalWeight,
            int minDeltaWeight)
        {
            var weight = LastScaleStateChangedEvent.Value.LastKnownWeight;

            var deltaWeight = Math.Abs(weight - originalWeight);

            var status = OperationResult.OperationStatusType.Success;                                                  

            if (deltaWeight < minDeltaWeight)
            {
                status = OperationResult.OperationStatusType.ItemNotFound;
            }

            return new ExpectedWeightChangeResult
            {
                Status = status,
                Weight = weight
            };
        }

        private int CalculateDeltaWeight(ISecurityScaleContext context, ExpectedWeightChangeResult result)
        {
            var deltaWeight = Math.Abs(result.Weight - context.Transaction.Basket.Weight);

            return deltaWeight;
        }

        private bool IsExpectedWeightChange(int deltaWeight, out ExpectedWeightChange permutation)
        {
            // With no combinations, any gap is accepted with an empty permutation, so
            // reconciliation records no removed items. This happens when some removed line has no
            // matching basket item, because the product of counts is then zero.
            if(!varietyOfExpectedWeightChanges.Any())
            {
                permutation = new ExpectedWeightChange();
                return true;
            }

            // Example with tolerance 5 and totals 150, 170, 160, 180, 170, 190: a gap of 172
            // matches both entries of 170 at distance 2. OrderBy keeps list order for ties, so the
            // earlier 170 wins. The result is null when nothing lies within tolerance.
            permutation = varietyOfExpectedWeightChanges
                .Where(ewc => WeighingHelpers.IsWeighingForFixedToleranceAcceptable(
                    ewc.WholeBasketWeight,
                    deltaWeight,
                    Configuration.WeighingEqualityAcceptableDistance                    
                ))
                .Select(ewc => new
                {
                    Distance = Math.Abs(ewc.WholeBasketWeight - deltaWeight),
                    Entity = ewc
                })
                .OrderBy(a => a.Distance)
                .Select(a => a.Entity)
                .FirstOrDefault();

            var isExpectedWeightChange = permutation != null;

            return isExpectedWeightChange;
        }

        private void OnExpectedWeightChanged(ISecurityScaleContext context, ExpectedWeightChange permutation)
        {
            // One removed event per voided line, carrying the basket item's security weight rather
            // than a measured weight.
            foreach(var mapping in permutation.WeightsPermutation)
            {
                context.UpdateEventHistory(
                    new SecurityScaleReceiptItemRemovedEvent(
                        mapping.RemovedItem.Article,
                        mapping.RemovedItem.Plu,
                        mapping.RemovedItem.Quantity,
                        mapping.BasketItem.SecurityWeight
                ));
            }

            context.SignalWeightReconciled();
        }

        private void AssureReceiptItemRemovedEventSelected(ISecurityScaleContext context)
        {
            // Last throws InvalidOperationException when the history holds no items-removing
            // event. The base adds the activating event to history before OnActivated runs, so
            // that event is already included in the search.
            var receiptItemsRemovingEventInfo = context.Transaction
                .GetHistory()
                .Select(
                    (eh, idx) => new
                    {
                        idx,
                        eh
                    }
             ).Last(a => a.eh is SecurityScaleReceiptItemsRemovingEvent);

            itemsRemovingEvent = (SecurityScaleReceiptItemsRemovingEvent)receiptItemsRemovingEventInfo.eh;
        }

        private void PrepareVarietyOfExpectedWeightChanges(ISecurityScaleContext context)
        {
            // Product of the distinct candidate counts per removed line: two candidates for one
            // line and three for another give 6. Aggregate without a seed throws on an empty Items
            // list, and any line without candidates makes the product zero.
            var numberOfVarietyOfExpectedWeightChanges = itemsRemovingEvent.Items
                .Select(i => context.Transaction.Basket.GetBasketItems(i.Plu, i.Quantity)
                    .Distinct(new SecurityScaleBasketItemComparer())
                    .Count())
                .Aggregate((a, x) => a * x);

            Enumerable.Range(1, numberOfVarietyOfExpectedWeightChanges)
                .ToList()
                .ForEach(a => varietyOfExpectedWeightChanges.Add(new ExpectedWeightChange()));

            // Fills the combinations like a mixed-radix counter. The first line changes candidate
            // every entry, and each later line changes every stride entries, where stride is the
            // product of the earlier lines' counts.
            var stride = 1;
            foreach(var item in itemsRemovingEvent.Items)
            {
                var basketItemsList = context.Transaction.Basket
                    .GetBasketItems(item.Plu, item.Quantity)
                    .Distinct(new SecurityScaleBasketItemComparer())
                    .ToList();

                var currentIndex = 0;
                var currentStep = 0;

                // Example: line A with candidates 100 and 120 takes stride 1, giving
                // 100,120,100,120,100,120. Line B with 50, 60 and 70 takes stride 2, giving
                // 50,50,60,60,70,70. The totals are 150,170,160,180,170,190.
                foreach(var varietyOfExpectedWeightChange in varietyOfExpectedWeightChanges)
                {
                    varietyOfExpectedWeightChange.WholeBasketWeight +=
                        basketItemsList[currentIndex].SecurityWeight;

                    varietyOfExpectedWeightChange.WeightsPermutation.Add(new ExpectedWeightChange.Mapping()
                    {
                        RemovedItem = item,
                        BasketItem = basketItemsList[currentIndex]
                    });

                    currentStep++;

                    if (currentStep >= stride)
                    {
                        currentStep = 0;
                        currentIndex++;
                    }

                    // Wraps the index, so the candidate pattern repeats across the whole list for
                    // every stride.
                    if (currentIndex >= basketItemsList.Count)
                    {
                        currentIndex = 0;
                    }
                }

                // Multiplied after each line, so later lines advance more slowly and every pairing
                // appears exactly once.
                stride *= basketItemsList.Count;
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One candidate combination: the chosen basket item for each removed line, together with
        /// their summed security weight.
        /// </summary>
        private class ExpectedWeightChange
        {
            #region Nested Types

            public class Mapping
            {
                public SecurityScaleReceiptItemsRemovingEvent.Item RemovedItem { get; set; }
                public SecurityScaleBasketItem BasketItem { get; set; }
            }

            #endregion

            #region Public Properties

            public int WholeBasketWeight { get; set; }

            public IList<Mapping> WeightsPermutation { get; }

            #endregion

            #region Constructors

            public ExpectedWeightChange()
            {
                WeightsPermutation = new List<Mapping>();
            }

            #endregion
        }

        /// <summary>
        /// Candidates that agree in PLU, quantity and security weight count as one, so identical
        /// basket lines do not multiply combinations that share the same totals.
        /// </summary>
        private class SecurityScaleBasketItemComparer : IEqualityComparer<SecurityScaleBasketItem>
        {
            #region IEqualityComparer<SecurityScaleBasketItem> implementation

            public bool Equals(SecurityScaleBasketItem x, SecurityScaleBasketItem y)
            {
                return x.Plu == y.Plu
                    && x.Quantity == y.Quantity
                    && x.SecurityWeight == y.SecurityWeight;
            }

            public int GetHashCode(SecurityScaleBasketItem x)
            {
                // Sums the three field hashes; items equal under Equals always produce the same
                // sum.
                return x.Plu.GetHashCode() + x.Quantity.GetHashCode() + x.SecurityWeight.GetHashCode();
            }

            #endregion
        }

        #endregion
    }
}
