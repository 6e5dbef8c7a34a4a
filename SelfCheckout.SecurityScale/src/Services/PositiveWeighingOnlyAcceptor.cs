/*
 * Accepts an unknown weighing only when it is strictly positive; zero or a negative change is
 * rejected.
 */
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Services
{
    internal class PositiveWeighingOnlyAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return context.UnknownWeighing > 0;
        }
    }
}
