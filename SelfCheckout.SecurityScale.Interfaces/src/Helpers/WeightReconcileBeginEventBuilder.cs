/*
 * Builds the WeightReconcileBeginEvent that carries the customer prompt. Callers set inputs
 * fluently, then Build creates a fresh event and fills it in a fixed order: SourceBasedBuilder
 * maps the source event to a default article, auditory type and message key; ArticleCollector
 * copies article, weight or quantity from the article source; then any explicit auditory type,
 * message or arguments overwrite what the visitors set. Both visitors derive from the null
 * visitor, so unhandled event types leave the result untouched.
 */
using SelfCheckout.SecurityScale.Interfaces.Events;
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.SecurityScale.Interfaces.Helpers
{
    public class WeightReconcileBeginEventBuilder
    {
        private SecurityScaleEvent articleSource;
        /// <summary>
        /// Drives the default article, auditory type and message; an event type SourceBasedBuilder
        /// does not handle, such as a tare event, adds nothing.
        /// </summary>
        private SecurityScaleEvent source;
        /// <summary>
        /// Nullable so Build can tell an unset value from a chosen one.
        /// </summary>
        private AuditoryInformationType? auditoryInformationType;
        private string message;
        /// <summary>
        /// WithMessage with no extra arguments stores an empty array, not null, which Build still
        /// copies over the source's arguments.
        /// </summary>
        private object[] messageArgs;

        public WeightReconcileBeginEventBuilder WithArticleSource(SecurityScaleEvent inArticleSource)
        {
            articleSource = inArticleSource;
            return this;
        }

        public WeightReconcileBeginEventBuilder WithSourceDependentDefaultBehavior(SecurityScaleEvent inSource)
        {
            source = inSource;
            return this;
        }

        public WeightReconcileBeginEventBuilder WithAuditoryInformation(AuditoryInformationType inAuditoryInformation)
        {
            auditoryInformationType = inAuditoryInformation;
            return this;
        }

        public WeightReconcileBeginEventBuilder WithMessage(string inMessage, params object[] inMessageArgs)
        {
            message = inMessage;
            messageArgs = inMessageArgs;
            return this;
        }

        /// <summary>
        /// Builder fields are never cleared, so calling Build again yields a new event from the
        /// same inputs.
        /// </summary>
        public WeightReconcileBeginEvent Build()
        {
            var result = new WeightReconcileBeginEvent();

            if (source != null)
            {
                var builder = new SourceBasedBuilder(result);
                source.Accept(builder);
            }

            // Runs after the source visitor, so an article source's Article, weight and quantity
            // replace those the source set.
            if (articleSource != null)
            {
                var collector = new ArticleCollector(result);
                articleSource.Accept(collector);
            }

            // Explicit values win: a source unexpected-add event sets UnexpectedAddition, and
            // WithAuditoryInformation(GoForScale) replaces it.
            if (auditoryInformationType.HasValue)
            {
                result.AuditoryMessage = auditoryInformationType;
            }

            if (message != null)
            {
                result.Message = message;
            }

            // An explicit empty array here clears arguments such as the removal reason set for a
            // single removed item.
            if (messageArgs != null)
            {
                result.MessageArgs = messageArgs;
            }
            return result;
        }

        /// <summary>
        /// Maps each handled source event to an article, auditory type and message key; handlers
        /// overwrite fields of the shared result rather than returning values.
        /// </summary>
        private class SourceBasedBuilder : SecurityScaleEventNullVisitor
        {
            private readonly WeightReconcileBeginEvent result;
            public SourceBasedBuilder(WeightReconcileBeginEvent result)
            {
                this.result = result;
            }

            /// <summary>
            /// Non-weighed articles get their own prompt and no weight or quantity; otherwise the
            /// auditory type is GoForScale and the key depends on the request.
            /// </summary>
            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                result.Article = @event.Article;
                if (result.Article.IsNonWeighedArticle)
                {
                    result.AuditoryMessage = AuditoryInformationType.NonWeighedArticle;
                    result.Message = "SecurityScaleMessage.CheckItemMonitoringState.NonWeighedArticle";
                }
                else
                {
                    result.AuditoryMessage = AuditoryInformationType.GoForScale;

                    // A weighed item wins over quantity: its weight is divided by 1000 into a
                    // decimal, e.g. 1250 becomes 1.25, and the quantity is not looked at.
                    if (@event.AddRequest.IsWeighingItem(out int weight))
                    {
                        result.ArticleWeight = weight / 1000m;
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithWeighedArticle";
                    }
                    else if (@event.Quantity > Decimal3.One)
                    {
                        // Strictly more than one: quantity 1 falls to the plain article key,
                        // quantity 2 takes the multi-article key with the quantity attached.
                        result.ArticleQuantity = @event.Quantity;
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithMultiArticle";
                    }
                    else
                    {
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithArticle";
                    }
                }
            }

            /// <summary>
            /// Sets only article and message key; the auditory type stays unset unless given
            /// explicitly.
            /// </summary>
            public override void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
            {
                result.Article = @event.Article;
                result.Message = "SecurityScaleMessage.VoidItemsMonitoringState.CustomerWithArticle";
            }

            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                result.Article = @event.Article;
                result.AuditoryMessage = AuditoryInformationType.LoadItemOnScale;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
            }

            /// <summary>
            /// As in the add case, a non-weighed article switches to the non-weighed prompt; any
            /// other article gets LoadItemOnScale with the weight-not-found key.
            /// </summary>
            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                result.Article = @event.Article;
                if (result.Article.IsNonWeighedArticle)
                {
                    result.AuditoryMessage = AuditoryInformationType.NonWeighedArticle;
                    result.Message = "SecurityScaleMessage.CheckItemMonitoringState.NonWeighedArticle";
                }
                else
                {
                    result.AuditoryMessage = AuditoryInformationType.LoadItemOnScale;
                    result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
                }
            }

            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                result.Article = @event.Article;
                result.AuditoryMessage = AuditoryInformationType.LoadItemOnScale;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
            }

            public override void Visit(SecurityScaleItemWeightAcceptedEvent @event)
            {
                result.Article = @event.Article;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightAccepted";
            }

            /// <summary>
            /// Unexpected add and removal set no article, only an auditory type and a state message
            /// key.
            /// </summary>
            public override void Visit(SecurityScaleUnexpectedRemoveEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.UnexpectedRemoval;
                result.Message = "SecurityScaleMessage.ReturnLastItemMonitoringState";
            }

            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.UnexpectedAddition;
                result.Message = "SecurityScaleMessage.RemoveLastItemMonitoringState";
            }

            public override void Visit(SecurityScaleWeightOverloadedEvent @event)
            {
                result.Message = "SecurityScaleMessage.AttendantAssistanceActivityState.WeightOverloaded";
            }

            /// <summary>
            /// Several items set only the multi-article key with no Article; a single item gets its
            /// article and the removal reason as the sole message argument.
            /// </summary>
            public override void Visit(SecurityScaleReceiptItemsRemovingEvent @event)
            {
                if (@event.Items.Count > 1)
                {
                    result.Message = "SecurityScaleMessage.VoidItemsMonitoringState.CustomerWithMultiArticle";
                }
                else
                {
                    result.Article = @event.Items[0].Article;
                    result.Message = "SecurityScaleMessage.VoidItemsMonitoringState.CustomerWithArticle";
                    result.MessageArgs = new object[] { @event.RemovalReason };
                }
            }

            public override void Visit(SecurityScaleNotEmptyEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.UnexpectedAddition;
                result.Message = "SecurityScaleMessage.ReadWeightMonitoringState.ScalesNotEmpty";
            }

            public override void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.UnexpectedAddition;
                result.Message = "SecurityScaleMessage.InitialBasketAcceptanceMonitoringState.TransactionStartWithInitialBasket";
            }

            /// <summary>
            /// Only a state key is set; the error's own Message text is not copied into the result.
            /// </summary>
            public override void Visit(SecurityScaleErrorGeneralEvent @event)
            {
                result.Message = "SecurityScaleMessage.AttendantAssistanceActivityState";
            }
        }

        /// <summary>
        /// Copies article data from a receipt-item-adding event without touching auditory type or
        /// message, so it can supply the article while the source decides the prompt.
        /// </summary>
        private class ArticleCollector : SecurityScaleEventNullVisitor
        {
            private readonly WeightReconcileBeginEvent result;
            public ArticleCollector(WeightReconcileBeginEvent result)
            {
                this.result = result;
            }

            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                result.Article = @event.Article;

                // Same weight-before-quantity order as the source visitor, but a non-weighed
                // article still gets its weight or quantity copied here.
                if (@event.AddRequest.IsWeighingItem(out int weight))
                {
                    result.ArticleWeight = weight / 1000m;
                }
                else if (@event.Quantity > Decimal3.One)
                {
                    result.ArticleQuantity = @event.AddRequest.Quantity;
                }
            }
        }
    }
}
