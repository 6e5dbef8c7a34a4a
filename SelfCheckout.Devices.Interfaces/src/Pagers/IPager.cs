/*
 * Defines how a pager signals and a pager device that is notified of alerts.
 */
using CashRegister.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Devices.Interfaces.Pagers
{
    public enum PagerMode
    {
        /// <summary>
        /// Numbering starts at 1, so Vibration is 2, BeepAndVibration is 3, and 0 matches no
        /// member.
        /// </summary>
        Beep = 1,
        Vibration,
        BeepAndVibration
    }

    /// <summary>
    /// An interface representing a pager
    /// </summary>
    public interface IPager : IDevice
    {
        void Notify(Alert alert);
    }
}
