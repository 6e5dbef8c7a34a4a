using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Scales
{
    /// <summary>
    /// Scale device driver interface.
    /// </summary>
    public interface ISecurityScaleDriver : IDriver
    {
        /// <summary>
        /// Gets a weight measured by the scale.
        /// </summary>
        int GetWeight();

        /// <summary>
        /// Tare operation.
        /// </summary>
        int Tare();
    }
}
