/*
 * Marks a component that accepts a raw command given as one string.
 */
namespace SelfCheckout.Devices.Interfaces
{
    public interface IAllowDirectCommunication
    {
        void SendCommand(string command);
    }
}
