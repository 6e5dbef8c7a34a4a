/*
 * Builds a WeightReconcileBeginEvent from up to four optional inputs, which are collected through
 * chained With... calls and applied only in Build. A source event is visited by
 * SourceBasedBuilder, which picks the article, auditory type and message key that fit that kind of
 * event. An article source is visited by ArticleCollector, which fills only the article, weight
 * and quantity. Explicit auditory type, message and arguments are applied last, so they replace
 * whatever the visitors set. An input left unset adds nothing, and a builder given no inputs
 * yields a default-constructed event.
 */
namespace SelfCheckout.SecurityScale.Helpers
{
    using System;

    using Core.Types;

    using Engine.Services.Interfaces;

    using SecurityScale.Contracts;
    using SecurityScale.Contracts.Entities;
    using SecurityScale.Contracts.Events;
    using SecurityScale.Events;

    internal class WeightReconcileBeginEventBuilder
    {
        /// <summary>
        /// Event whose article data is copied into the result. It is visited after source, so where
        /// both set the same field its values win.
        /// </summary>
        private SecurityScaleEvent articleSource;
        /// <summary>
        /// Event that decides the default message and auditory type. It is visited first, so every
        /// later step can overwrite what it sets.
        /// </summary>
        private SecurityScaleEvent source;

        /// <summary>
        /// Nullable so that "not given" can be told apart from every enum value; only a given value
        /// overrides the visitor's choice.
        /// </summary>
        private AuditoryInformationType? auditoryInformationType;
        private string message;
        private object[] messageArgs;

        /// <summary>
        /// Each With method only stores its argument and returns the same builder, so calls chain
        /// in any order; nothing is evaluated until Build.
        /// </summary>
        public WeightReconcileBeginEventBuilder WithArticleSource(SecurityScaleEvent inArticleSource)
        {
            this.articleSource = inArticleSource;
            return this;
        }

        public WeightReconcileBeginEventBuilder WithSourceDependentDefaultBehavior(SecurityScaleEvent inSource)
        {
            this.source = inSource;

            return this;
        }

        public WeightReconcileBeginEventBuilder WithAuditoryInformation(AuditoryInformationType inAuditoryInformation)
        {
            this.auditoryInformationType = inAuditoryInformation;
            return this;
        }

        /// <summary>
        /// A null inMessage leaves the visitor's message in place. When no arguments are passed,
        /// params supplies an empty array rather than null, and that empty array still replaces any
        /// MessageArgs a visitor set.
        /// </summary>
        public WeightReconcileBeginEventBuilder WithMessage(string inMessage, params object[] inMessageArgs)
        {
            this.message = inMessage;
            this.messageArgs = inMessageArgs;

            return this;
        }

        /// <summary>
        /// The order of steps decides which value wins. Example: a SecurityScaleUnexpectedAddEvent
        /// source plus WithMessage("X") yields AuditoryMessage RemoveLastItem from the visitor and
        /// Message "X" from the explicit value.
        /// </summary>
        public WeightReconcileBeginEvent Build()
        {
            WeightReconcileBeginEvent result = new WeightReconcileBeginEvent();

            if (this.source != null)
            {
                SourceBasedBuilder sourceBasedBuilder = new SourceBasedBuilder(result);
                this.source.Accept(sourceBasedBuilder);
            }

            if (this.articleSource != null)
            {
                ArticleCollector articleCollector = new ArticleCollector(result);
                this.articleSource.Accept(articleCollector);
            }

            if (this.auditoryInformationType.HasValue)
            {
                result.AuditoryMessage = this.auditoryInformationType;
            }

            if (this.message != null)
            {
                result.Message = this.message;
            }

            if (this.messageArgs != null)
            {
                result.MessageArgs = this.messageArgs;
            }

            
            return result;
        }

        /// <summary>
        /// Maps the triggering event to a default article, auditory type and message key. Event
        /// types without an override here leave the result unchanged through the null visitor base.
        /// </summary>
        private class SourceBasedBuilder : SecurityScaleEventNullVisitor
        {
            private readonly WeightReconcileBeginEvent result;

            public SourceBasedBuilder(WeightReconcileBeginEvent result)
            {
                this.result = result;
            }

            public override void Visit(SecurityScaleReceiptItemAddingEvent @event)
            {
                result.Article = @event.Article;

                // A null SecurityWeightClass becomes "" and so counts as weighed. The comparison
                // ignores case, so "NonWeighed" or "NONWEIGHED" takes the non-weighed branch.
                if (!(result.Article.SecurityWeightClass ?? "").ToLower().Equals("nonweighed"))
                {
                    result.AuditoryMessage = AuditoryInformationType.CheckWeighedArticle;

                    // The test reads @event.Weight, but the stored value is AddRequest.Weight
                    // divided by 1000; for example, an AddRequest.Weight of 1250 becomes
                    // ArticleWeight 1.25. A positive weight is checked before quantity, so a
                    // weighed item never gets the multi-article message.
                    if (@event.Weight > 0)
                    {
                        result.ArticleWeight = Convert.ToDecimal(@event.AddRequest.Weight) / 1000;
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithWeighedArticle";
                    }
                    else if (@event.Quantity > Decimal3.One)
                    {
                        // Reached only when Weight is not positive and Quantity is above one. A
                        // quantity of exactly one falls through to the single-article message.
                        result.ArticleQuantity = @event.Quantity;
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithMultiArticle";
                    }
                    else
                    {
                        result.Message = "SecurityScaleMessage.CheckItemMonitoringState.CustomerWithArticle";
                    }

                }
                else
                {
                    result.AuditoryMessage = AuditoryInformationType.CheckNonWeighedArticle;
                    result.Message = "SecurityScaleMessage.CheckItemMonitoringState.NonWeightedArticle";
                }

            }

            public override void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
            {
                result.Article = @event.Article;
                result.Message = "SecurityScaleMessage.VoidItemsMonitoringState.CustomerWithArticle";
            }

            public override void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
            {
                result.Article = @event.Article;
                result.AuditoryMessage = AuditoryInformationType.ItemWeightNotFound;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
            }

            public override void Visit(SecurityScaleItemWeightNotFoundEvent @event)
            {
                result.Article = @event.Article;
                result.AuditoryMessage = AuditoryInformationType.ItemWeightNotFound;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
            }

            public override void Visit(SecurityScaleItemNotFoundEvent @event)
            {
                result.Article = @event.Article;
                result.AuditoryMessage = AuditoryInformationType.ItemWeightNotFound;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightNotFound";
            }

            public override void Visit(SecurityScaleItemWeightAcceptedEvent @event)
            {
                result.Article = @event.Article;
                result.Message = "SecurityScaleMessage.CheckItemMonitoringState.WeightAccepted";
            }

            public override void Visit(SecurityScaleUnexpectedRemoveEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.ReturnLastItem;
                result.Message = "SecurityScaleMessage.ReturnLastItemMonitoringState";
            }


            public override void Visit(SecurityScaleUnexpectedAddEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.RemoveLastItem;
                result.Message = "SecurityScaleMessage.RemoveLastItemMonitoringState";
            }

            public override void Visit(SecurityScaleWeightOverloadedEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.RemoveLastItem;
                result.Message = "SecurityScaleMessage.RemoveLastItemMonitoringState.WeightOverloaded";
            }

            /// <summary>
            /// More than one item gives a generic multi-article message with no article. Otherwise
            /// the single item's article is used and the removal reason becomes the message
            /// argument. The else branch reads Items[0], so it expects at least one item.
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
                result.AuditoryMessage = AuditoryInformationType.RemoveLastItem;
                result.Message =  "SecurityScaleMessage.ReadWeightMonitoringState.ScalesNotEmpty";
            }

            public override void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
            {
                result.AuditoryMessage = AuditoryInformationType.RemoveLastItem;
                result.Message = "SecurityScaleMessage.InitialBasketAcceptanceMonitoringState.TransactionStartWithInitialBasket";
            }

        }

        /// <summary>
        /// Fills only article-related fields and leaves messages to SourceBasedBuilder or to the
        /// explicit values. Only SecurityScaleReceiptItemAddingEvent contributes anything.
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

                if (@event.Weight > 0)
                {
                    result.ArticleWeight = Convert.ToDecimal(@event.AddRequest.Weight) / 1000;
                }
                else if (@event.Quantity > Decimal3.One)
                {
                    // Here the stored quantity comes from AddRequest.Quantity, while the test
                    // above reads @event.Quantity; SourceBasedBuilder stores @event.Quantity
                    // instead.
                    result.ArticleQuantity = @event.AddRequest.Quantity;
                }
            }
        }
    }
}
