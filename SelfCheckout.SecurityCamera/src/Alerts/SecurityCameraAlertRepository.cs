/*
 * Builds alerts from camera events: a formatter visitor turns the event into a localized message,
 * and the alert gets that message, the given id and the current local time.
 */
using System;
using SelfCheckout.SecurityCamera.Events;
using SelfCheckout.SecurityCamera.Helpers;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.SecurityCamera.Alerts
{
    internal class SecurityCameraAlertRepository
    {
        public const string CustomerOutOfSight = "CustomerOutOfSight";

        public static Alert CreateAlertFrom(
        string alertId,
        SecurityCameraEvent data)
        {
            var formatter = new SecurityCameraEventAsHumanReadableMessageFormatter();
            data.Accept(formatter);

            return new Alert(alertId, formatter.AsHumanReadableMessage, DateTime.Now);
        }
    }
}
