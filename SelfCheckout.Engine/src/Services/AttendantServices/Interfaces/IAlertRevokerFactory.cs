using System;
using SelfCheckout.Engine.AttendantNotification.Alerts;

namespace SelfCheckout.Engine.Services.AttendantServices.Interfaces
{
    /// <summary>
    /// Enables to define an action which will be called when specific alert is set.
    /// </summary>
    public interface IAlertRevokerFactory
    {
        /// <summary>
        /// Related alert id.
        /// </summary>
        string AlertId { get; }

        /// <summary>
        /// Creates the specific alert revoker.
        /// </summary>
        /// <param name="alert">The alert to revoke.</param>
        /// <param name="revoke">The revoke action.</param>
        /// <returns></returns>
        IAlertRevoker Create(Alert alert, Action<IAlertRevoker> revoke);
    }
}
