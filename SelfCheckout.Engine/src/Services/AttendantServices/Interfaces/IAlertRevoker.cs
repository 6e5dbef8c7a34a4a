using SelfCheckout.Engine.AttendantNotification.Alerts;

namespace SelfCheckout.Engine.Services.AttendantServices.Interfaces
{
    /// <summary>
    /// Interface that provides possibility to define an alert revoke action.
    /// </summary>
    public interface IAlertRevoker
    {
        /// <summary>
        /// The alert which corresponds to this revoker.
        /// </summary>
        Alert AlertToRevoke { get; }

        /// <summary>
        /// Revokes this specific alert.
        /// </summary>
        void Revoke();
    }
}
