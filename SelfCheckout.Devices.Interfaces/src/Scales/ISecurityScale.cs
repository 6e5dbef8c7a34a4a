using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces.Scales
{
    /// <summary>
    /// Scale device abstraction.
    /// </summary>
    public interface ISecurityScale : IDevice
    {
        /// <summary>
        /// Gets a weight measured by the scale.
        /// </summary>
        /// <returns>The measured weight.</returns>
        int GetWeight();

        /// <summary>
        /// Tare the measured weight.
        /// </summary>
        int Tare();
    }
}
