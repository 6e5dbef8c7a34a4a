/*
 * Static shortcuts that build events and publish them on the UI thread through a Caliburn.Micro
 * event aggregator. The customer overloads build a WeightReconcileBeginEvent from a message, from
 * a message with an auditory cue, or from a security scale event, or they publish a ready-made
 * event. The attendant overload wraps a plain message in an assistance event.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Events;
using SelfCheckout.SecurityScale.Helpers;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal class EventsHelper
    {
        public static void PublishCustomerEvent(IEventAggregator eventAggregator, string message, params object[] messageArgs)
        {
            // PublishOnUIThread waits until the handlers have run on the UI thread.
            eventAggregator
                .PublishOnUIThread(
                    new WeightReconcileBeginEventBuilder()
                        .WithMessage(message, messageArgs)
                        .Build());
        }

        public static void PublishCustomerEvent(IEventAggregator eventAggregator, AuditoryInformationType auditoryMessage, string message, params object[] messageArgs)
        {
            eventAggregator
                .PublishOnUIThread(
                    new WeightReconcileBeginEventBuilder()
                        .WithMessage(message, messageArgs)
                        .WithAuditoryInformation(auditoryMessage)
                        .Build());
        }

        /// <summary>
        /// The builder chooses the message and behaviour from the source event, not from the
        /// caller.
        /// </summary>
        public static void PublishCustomerEvent(IEventAggregator eventAggregator, SecurityScaleEvent @event)
        {
            eventAggregator
                .PublishOnUIThread(
                    new WeightReconcileBeginEventBuilder()
                        .WithSourceDependentDefaultBehavior(@event)
                        .Build());
        }

        public static void PublishCustomerEvent(IEventAggregator eventAggregator, WeightReconcileBeginEvent @event)
        {
            eventAggregator
                .PublishOnUIThread(@event);
        }

        public static void PublishAttendantEvent(IEventAggregator eventAggregator, string message)
        {
            // Unlike the customer events, this one is queued to the UI thread, so the caller
            // returns without waiting for the handlers.
            eventAggregator
                .BeginPublishOnUIThread(new AttendantAssistanceBeginEvent(message));
        }
    }
}
