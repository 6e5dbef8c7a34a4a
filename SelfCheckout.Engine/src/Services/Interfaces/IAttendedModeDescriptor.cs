/*
 * Names an attended mode and says whether cash payment is allowed in it.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IAttendedModeDescriptor
    {
        string Name { get; }

        bool IsCashPaymentAllowed { get; }
    }
}
