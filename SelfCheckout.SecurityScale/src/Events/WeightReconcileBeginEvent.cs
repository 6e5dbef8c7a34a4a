/*
 * Mutable event that describes a weight reconcile prompt: an optional article with its weight and
 * quantity, a message with format arguments, and an optional auditory cue.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using Core.Types;

namespace SelfCheckout.SecurityScale.Events
{
    internal class WeightReconcileBeginEvent : IEvent
    {
        public ArticleDto Article { get; set; }

        public decimal? ArticleWeight { get; set; }

        public Decimal3? ArticleQuantity { get; set; }

        public string Message { get; set; }

        public object[] MessageArgs { get; set; }

        public AuditoryInformationType? AuditoryMessage { get; set; }

        public string EventName => "WeightReconcileBeginEvent";

        /// <summary>
        /// The message is appended as given, so the arguments are not applied here. A null message
        /// leaves only the prefix.
        /// </summary>
        public string AdditionalLogInfo => "Begin Weight Reconcile: " + Message;
    }
}
