/*
 * Holds the alert id strings that the revoker factories report and builds alerts from scale
 * events.
 */
namespace SelfCheckout.SecurityScale.Alerts
{
    using System;
    using Engine.Interfaces.Alerts.Entities;
    using Engine.Localization;
    using Helpers;
    using Interfaces.Events;

    internal class SecurityScaleAlertRepository
    {
        public const string CustomerOwnBagTooHeavy = "CustomerOwnBagTooHeavy";
        public const string SecurityWeightMismatch = "SecurityWeightMismatch";
        public const string SecurityWeightUnexpectedChange = "SecurityWeightUnexpectedChange";

        /// <summary>
        /// Runs the event through the formatter visitor to get its message. Wraps the message as a
        /// non-translatable multi-language string and stamps it with local time from DateTime.Now.
        /// </summary>
        public static Alert CreateAlertFrom(string alertId, SecurityScaleEvent data)
        {
            var formatter = new SecurityScaleEventAsHumanReadableMessageFormatter();
            data.Accept(formatter);
            return new Alert(alertId, MultiLangStringFactory.CreateNonTranslatable(formatter.AsHumanReadableMessage), DateTime.Now);
        }
    }
}
