/*
 * Accepts every unknown weighing whatever its context, so none is ever rejected.
 */
using SelfCheckout.GarvoTix.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class UnknownWeightAutoAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return true;
        }
    }
}
