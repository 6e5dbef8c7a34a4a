using CashRegister.Base.Interfaces;

namespace SelfCheckout.Devices.Interfaces
{
    /// <summary>
    /// A bar code scanner interface.
    /// </summary>
    public interface IBarCodeScanner : IDevice
    {
        /// <summary>
        /// Flag indicating if an implementation supports disabling and enabling.
        /// </summary>
        /// <value><c>true</c> if supports; otherwise, <c>false</c>.</value>
        bool SupportsEnablingAndDisabling { get; }

        /// <summary>
        /// Enables the scanner unconditionally.
        /// </summary>
        void Enable();

        /// <summary>
        /// Disables the scanner unconditionally.
        /// </summary>
        void Disable();
    }
}
