/*
 * Extension methods on the Caliburn.Micro event aggregator that publish a
 * WeightReconcileBeginEvent on the UI thread, building it from a message, a message plus auditory
 * type, or a source event, or passing a ready one through.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Events;
using Caliburn.Micro;

namespace SelfCheckout.SecurityScale.Interfaces.Interactions
{
    public static class EventsHelper
    {
        /// <summary>
        /// Without a source, the event has no article, weight or quantity, and its auditory type
        /// stays unset.
        /// </summary>
        public static void PublishCustomerEvent(this IEventAggregator eventAggregator, string message, params object[] messageArgs)
        {
            eventAggregator.PublishOnUIThread(new WeightReconcileBeginEventBuilder()
                .WithMessage(message, messageArgs)
                .Build());
        }

        public static void PublishCustomerEvent(this IEventAggregator eventAggregator, AuditoryInformationType auditoryMessage, string message, params object[] messageArgs)
        {
            eventAggregator.PublishOnUIThread(new WeightReconcileBeginEventBuilder()
                .WithMessage(message, messageArgs)
                .WithAuditoryInformation(auditoryMessage)
                .Build());
        }

        public static void PublishCustomerEvent(this IEventAggregator eventAggregator, SecurityScaleEvent @event)
        {
            eventAggregator.PublishOnUIThread(new WeightReconcileBeginEventBuilder()
                .WithSourceDependentDefaultBehavior(@event)
                .Build());
        }

        /// <summary>
        /// Publishes unchanged; an event combining a source with an explicit message or an article
        /// source has to be built by the caller and sent here.
        /// </summary>
        public static void PublishCustomerEvent(this IEventAggregator eventAggregator, WeightReconcileBeginEvent @event)
        {
            eventAggregator.PublishOnUIThread(@event);
        }
    }
}
