/*
 * Declares a pager contract that takes a Signal describing one notification.
 */
namespace SelfCheckout.Devices.Interfaces
{
    public interface IPager
    {
        void SendSignal(Signal signal);
    }
}
