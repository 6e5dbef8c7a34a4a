/*
 * Decides whether a weighing with an unknown weight may be accepted without an attendant.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using SelfCheckout.SecurityScale.Contracts.Entities;

    public interface IUnknownWeighingUnmannedAcceptor
    {
        bool CanAcceptUnknownWeighing(UnknownWeighingContext context);
    }
}
