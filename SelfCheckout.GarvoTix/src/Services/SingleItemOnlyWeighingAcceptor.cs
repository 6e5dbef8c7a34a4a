/*
 * Accepts an unknown weighing only when the added quantity equals exactly one; any other quantity,
 * such as 2, is rejected.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class SingleItemOnlyWeighingAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return context.AddRequest.Quantity == Core.Types.Decimal3.One;
        }
    }
}
