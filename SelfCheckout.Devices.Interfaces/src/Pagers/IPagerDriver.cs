using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Pagers
{
    /// <summary>
    /// An interface representing pager driver
    /// </summary>
    public interface IPagerDriver : IDriver
    {
        /// <summary>
        /// Send signal to Pager
        /// </summary>
        void SendSignal(Signal signal);
    }
}
