/*
 * Accepts only when the add request's quantity equals exactly one, whatever the measured weighing
 * is.
 */
using Core.Types;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;

namespace SelfCheckout.SecurityScale.Services
{
    internal class SingleItemOnlyWeighingAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            return context.AddRequest.Quantity == Decimal3.One;
        }
    }
}
