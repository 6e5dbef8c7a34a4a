/*
 * Watches for weight changes that no receipt action explains. Each check compares the basket
 * weight with the monitor's last reported weight. The change is accepted when the two agree within
 * tolerance, or while the cash register has a pending operation outside payment handling. An
 * unexplained addition is absorbed into the basket when the last reconciled item was a light item
 * with no weight and the gap is small enough. Otherwise, additions and removals above the
 * configured ignore limit fire the increase or decrease trigger. Smaller gaps stay tolerated and,
 * when configured, are folded into the basket as ignored changes when the state is left.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.UniversalController.Configurations;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    internal class UnexpectedWeightChangeMonitoringState : SecurityScaleState
    {
        #region Members

        /// <summary>
        /// Newest item-added event from the last reconciled span of history, found in OnActivated.
        /// It is cleared after one light-item absorption, so it is used at most once per
        /// activation.
        /// </summary>
        private SecurityScaleReceiptItemAddedEvent itemAddedEvent;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IPaymentService paymentService;

        #endregion



        #region Constructors

        public UnexpectedWeightChangeMonitoringState(
            [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull]LorleRelRegisterService cashRegisterService,
            [NotNull]IPaymentService paymentService,
            [NotNull]ScaleMonitor scaleMonitor)
            : base(configuration, eventAggregator, cashRegisterService, scaleMonitor)
        {
            this.cashRegisterService = cashRegisterService;
            this.paymentService = paymentService;
        }

        #endregion



        #region SecurityScaleState Members

        protected override void PublishCustomerEvent(ISecurityScaleContext context)
        {
        }

        protected override void OnCheckForWeightChange(ISecurityScaleContext context)
        {
            UnexpectedWeightChangeResult result;
            try
            {
                InProgress = true;
                result = CheckForUnexpectedWeightChange(context.Transaction.Basket);
            }
            finally
            {
                InProgress = false;
            }

            // Success needs no action; the state stays active and the next check compares again.
            switch (result.Status)
            {
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedRemove:
                    OnUnexpectedRemove(context, result);
                    break;
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedAdd:
                    OnUnexpectedAdd(context, result);
                    break;
                case UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Success:
                    break;
            }
        }

        protected override void OnActivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        protected override void OnActivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            // Looked up after the base has added the activating event to history.
            itemAddedEvent = Helper.FindReceiptItemAddedEvent(context);
            context.ScoStateAddTaskCompletionSignaler?.Dispose();
        }

        protected override void OnDeactivating(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            ConfirmIgnoredWeightIfNeeded(context);
        }

        protected override void OnDeactivated(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
        }

        #endregion



        #region Methods

        private UnexpectedWeightChangeResult CheckForUnexpectedWeightChange(ISecurityScaleBasket basket)
        {
            var result = new UnexpectedWeightChangeResult
            {
                Status = UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Success
            };

            // A pending cash register operation outside payment handling counts as acceptable
            // whatever the weights are.
            if (IsCurrentWeighingAcceptable(basket))
            {
                result.Status = UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.Success;
            }
            else if (LastScaleStateChangedEvent.Value.LastKnownWeight > basket.Weight)
            {
                result.Status = UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedAdd;
            }
            else if (LastScaleStateChangedEvent.Value.LastKnownWeight < basket.Weight)
            {
                result.Status = UnexpectedWeightChangeResult.UnexpectedWeightChangeStatus.UnexpectedRemove;
            }
            // Always the unsigned gap: scale 530 and basket 500 give 30, and scale 470 with the
            // same basket also gives 30.
            result.DeltaWeight = Math.Abs(LastScaleStateChangedEvent.Value.LastKnownWeight - basket.Weight);
            return result;
        }

        private bool IsCurrentWeighingAcceptable(ISecurityScaleBasket basket)
        {
            return (cashRegisterService.IsAnyPendingOperation && paymentService.HandlingPayment == false) ||
                   WeighingHelpers.IsWeighingForFixedToleranceAcceptable(basket.Weight,
                                                                         LastScaleStateChangedEvent.Value.LastKnownWeight,
                                                                         Configuration.WeighingEqualityAcceptableDistance);
        }

        private void OnUnexpectedRemove(ISecurityScaleContext context, UnexpectedWeightChangeResult result)
        {
            // Gaps at or below MaxIgnoredWeightChange are tolerated without a state change.
            if (CanIgnoreWeightChange(result.DeltaWeight) == false)
            {
                context.Fire(SecurityScaleStateTrigger.UnexpectedWeightDecrease, new SecurityScaleUnexpectedRemoveEvent(result.DeltaWeight));
            }
        }


        /// <summary>
        /// True only when the item exists, is flagged light, has a recorded weight within tolerance
        /// of zero, and the gap does not exceed MaxLightItemWeight.
        /// </summary>
        private bool IsLastAcceptedItemLightWithNoWeight(UnexpectedWeightChangeResult result)
        {
            return itemAddedEvent != null && itemAddedEvent.IsLightItem &&
                    WeighingHelpers.IsWeighingForFixedToleranceAcceptable(0, itemAddedEvent.Weight, Configuration.WeighingEqualityAcceptableDistance) &&
                    result.DeltaWeight <= Configuration.MaxLightItemWeight;
        }

        private void OnUnexpectedAdd(ISecurityScaleContext context, UnexpectedWeightChangeResult result)
        {
            // Example: scale 530, basket 500, and a last item that is light with weight 0, with
            // MaxLightItemWeight at least 30. The 30 goes into the basket as unrelated weight, and
            // history shows an ignored add followed by reconciliation, all without leaving this
            // state.
            if (IsLastAcceptedItemLightWithNoWeight(result))
            {
                // Cleared so that a second unexplained addition is not absorbed against the same
                // item.
                itemAddedEvent = null;
                context.Transaction.Basket.AddUnrelatedWeight(result.DeltaWeight);
                context.UpdateEventHistory(new SecurityScaleIgnoredUnexpectedAddEvent(result.DeltaWeight));
                context.UpdateEventHistory(new SecurityScaleWeightReconciledEvent());
            }
            else if (CanIgnoreWeightChange(result.DeltaWeight) == false)
            {
                context.Fire(SecurityScaleStateTrigger.UnexpectedWeightIncrease, new SecurityScaleUnexpectedAddEvent(result.DeltaWeight));
            } 
        }

        private void ConfirmIgnoredWeightIfNeeded(ISecurityScaleContext context)
        {
            var basket = context.Transaction.Basket;
            // Signed, and positive when the scale is heavier. Example: a reading of 495 against a
            // basket of 500 gives -5, which is added as -5 and recorded as an ignored remove of 5
            // when enabled and within the limit.
            var deltaWeight = LastScaleStateChangedEvent.Value.LastKnownWeight - basket.Weight;
            var absoluteDeltaWeight = Math.Abs(deltaWeight);
            if (CheckIfIgnoredWeightChangeShouldUpdateBasket(absoluteDeltaWeight))
            {
                basket.AddUnrelatedWeight(deltaWeight);

                SecurityScaleEvent ev = (deltaWeight > 0)
                    ? (SecurityScaleEvent)new SecurityScaleIgnoredUnexpectedAddEvent(absoluteDeltaWeight)
                    : new SecurityScaleIgnoredUnexpectedRemoveEvent(absoluteDeltaWeight);

                context.UpdateEventHistory(ev);
                context.UpdateEventHistory(new SecurityScaleWeightReconciledEvent());
            }
        }

        private bool CanIgnoreWeightChange(int deltaWeight)
        {
            return deltaWeight <= Configuration.UnexpectedWeightChange.MaxIgnoredWeightChange;
        }

        /// <summary>
        /// A zero gap, a gap above the ignore limit, or a disabled setting leaves the basket
        /// unchanged.
        /// </summary>
        private bool CheckIfIgnoredWeightChangeShouldUpdateBasket(int deltaWeight)
        {
            return deltaWeight > 0 && 
                        CanIgnoreWeightChange(deltaWeight) && 
                        Configuration.UnexpectedWeightChange.IgnoredWeightChangeUpdatesBasket;
        }

        #endregion



        #region Nested Types

        private static class Helper
        {
            public static SecurityScaleReceiptItemAddedEvent FindReceiptItemAddedEvent(ISecurityScaleContext context)
            {
                // Walks history newest first, skips past the most recent reconciled event, and
                // searches only back to the reconciled event before it. Example: for the
                // oldest-first history Reconciled A, ItemAdded X, Reconciled B, Y, the reversed
                // order is Y, B, X, A, and X is returned. If there is no reconciled event, or no
                // item-added event in that span, the result is null.
                return context.Transaction.GetHistory()
                    .Reverse()
                    .SkipWhile(eh => (eh is SecurityScaleWeightReconciledEvent) == false)
                    .Skip(1)
                    .TakeWhile((eh, idx) => (eh is SecurityScaleWeightReconciledEvent) == false)
                    .FirstOrDefault(eh => (eh is SecurityScaleReceiptItemAddedEvent)) as SecurityScaleReceiptItemAddedEvent;
            }
        }

        #endregion
    }
}
