/*
 * Accepts an unknown weighing at once when the quantity is one. For any other quantity it compares
 * the weighing with the item's most frequent learned unit weight times that quantity. Once more
 * than ten seconds have passed since the add request, it accepts even a mismatch.
 */
using Core.Types;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using System;
using System.Linq;

namespace SelfCheckout.SecurityScale.Services
{
    internal class MultipleItemTemporaryWeighingRejector : IUnknownWeighingUnmannedAcceptor
    {
        private const int DelayTimeInSeconds = 10;

        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            if (context.AddRequest.Quantity == Decimal3.One)
                return true;

            var securityScaleItem = context.Item;
            // With no learned weights, it accepts only after the delay. Otherwise the average
            // below falls back to zero and the tolerance check runs against an expected weighing
            // of zero.
            if (securityScaleItem.Weights.Count == 0 && IsDelayedEnough(context))
                return true;

            // The entry with the highest FrequencyCounter supplies the unit weight as Value
            // divided by its Quantity; for example, 600 over 3 gives 200.
            var averageWeight = securityScaleItem.Weights
                .OrderByDescending(w => w.FrequencyCounter)
                .Select(w => (decimal)(Decimal3)w.Value / w.Quantity)
                .FirstOrDefault();

            var isItemWeightWithinTolerance = ToleranceVerifier.CanAcceptUnknownWeighing(
                context.UnknownWeighing, 
                (int)(averageWeight * context.AddRequest.Quantity),
                securityScaleItem,
                context.AddRequest,
                context.Settings.GlobalTolerance);

            // A mismatch is accepted only after the delay; before it, the method returns false so
            // that a later check can try again.
            if (!isItemWeightWithinTolerance && IsDelayedEnough(context))
            {
                return true;
            }

            return isItemWeightWithinTolerance;
        }

        private bool IsDelayedEnough(UnknownWeighingContext context)
        {
            // Uses local time, and the comparison is strict, so exactly ten seconds is not yet
            // enough.
            var timeSinceRequestSend = DateTime.Now - context.AddRequest.RequestTime;
            return timeSinceRequestSend.TotalSeconds > DelayTimeInSeconds;
        }
    }
}
