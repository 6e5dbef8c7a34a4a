/*
 * Acceptor that rejects every unknown weighing without looking at the context.
 */
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Services
{
    internal class UnknownWeightAutoRejector : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return false;
        }
    }
}
