/*
 * Decides from an unknown-weighing context whether that weighing can be accepted.
 */
namespace SelfCheckout.GarvoTix
{
    using SelfCheckout.GarvoTix.Entities;

    public interface IUnknownWeighingUnmannedAcceptor
    {
        bool CanAcceptUnknownWeighing(UnknownWeighingContext context);
    }
}
