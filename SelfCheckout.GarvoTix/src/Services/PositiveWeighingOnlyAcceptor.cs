/*
 * Accepts an unknown weighing only when it adds weight: a positive UnknownWeighing passes, while
 * zero or a negative value is rejected.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class PositiveWeighingOnlyAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return context.UnknownWeighing > 0;
        }
    }
}
