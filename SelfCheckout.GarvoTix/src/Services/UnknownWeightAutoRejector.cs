/*
 * Rejects every unknown weighing whatever its context, because CanAcceptUnknownWeighing always
 * returns false.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class UnknownWeightAutoRejector : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return false;
        }
    }
}
