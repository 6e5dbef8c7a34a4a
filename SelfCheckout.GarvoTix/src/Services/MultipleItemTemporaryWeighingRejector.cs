using System;
using System.Linq;
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class MultipleItemTemporaryWeighingRejector : IUnknownWeighingUnmannedAcceptor
    {
        private readonly Func<int, int, SecurityScale.Interfaces.Entities.SecurityScaleItem, SecurityScale.Interfaces.Entities.SignalItemAddRequest, int, bool>
            canAcceptUnknownWeighing;
        private const int DelayTimeInSeconds = 10;

        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            // single item case - there is no reason to use temporary weighing, simply rely on existing tolerance check
            if (context.AddRequest.Quantity == Core.Types.Decimal3.One)
            {
                return true;
            }

            // this condition make it possible to use function parameters of multiple weighing case even when there is no weight
            // available in item history. This covers issue when user initially scans previously voided item with multiple quantity
            // like quantity: 2 x unit weight: 200
            if (!context.Item.Weights.Any() && IsDelayedEnough(context))
            {
                return true;
            }

            decimal unitWeight = context.Item.Weights.OrderByDescending(w => w.FrequencyCounter)
                .Select(w => (decimal)(Core.Types.Decimal3)w.Value/(decimal)w.Quantity)
                .FirstOrDefault();

            int unitWeightToMach =  (int)(unitWeight * (decimal)context.AddRequest.Quantity);

            bool canAccept =
                canAcceptUnknownWeighing(context.UnknownWeighing, unitWeightToMach,
                    context.Item, context.AddRequest, context.Settings.GlobalTolerance);

            // If we failed to accept unit weight for item as multiple weighing, this is building expectation
            // that cart weight change it's reasonable delayed enough - we can assume unexpected weighing come from
            // weight taken from shelf. After some delay we need to check if weight change of whole cart can fit into received addRequest.
            return canAccept || ! IsDelayedEnough(context) ? canAccept : true;
        }

        public MultipleItemTemporaryWeighingRejector(
            Func<int, int, SecurityScale.Interfaces.Entities.SecurityScaleItem,
                SecurityScale.Interfaces.Entities.SignalItemAddRequest, int, bool>
                canAcceptUnknownWeighing
            )
        {
            this.canAcceptUnknownWeighing = canAcceptUnknownWeighing;
        }

        private bool IsDelayedEnough(UnknownWeighingContext context)
        {
            return (DateTime.Now - context.AddRequest.RequestTime).TotalSeconds > DelayTimeInSeconds;
        }
    }
}
