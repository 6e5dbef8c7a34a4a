/*
 * Turns each security scale event into a localized, human-readable text, using the visitor
 * pattern. Each event is handed to the Visit overload for its own type, which stores the result in
 * AsHumanReadableMessage for the caller to read afterwards. Every call overwrites the previous
 * text, so an instance holds only the message of the last visited event. Texts come from
 * translation resources keyed by the event's type name, sometimes with ".Line1" or ".Line2"
 * appended. Article details come from FormattersHelper with the weight part left out.
 */
namespace SelfCheckout.SecurityScale.Helpers
{
    using System.Linq;
    using System.Text;
    using Engine.Localization;
    using SecurityScale.Interfaces;
    using SecurityScale.Interfaces.Events;

    internal class SecurityScaleEventAsHumanReadableMessageFormatter : ISecurityScaleEventVisitor
    {
        /// <summary>
        /// Gets the as human readable message.
        /// </summary>
        /// <value>
        /// The as human readable message.
        /// </value>
        public string AsHumanReadableMessage { get; private set; }

        /// <summary>
        /// Visit the specified event visitor.
        /// </summary>
        /// <param name="event">The event visitor.</param>
        public void Visit(SecurityScaleErrorGeneralEvent @event)
        {
            var sb = new StringBuilder();
            // The resource text named after the event type is the heading, and the event's own
            // message follows on a new line. Because the resource is used as a format string, any
            // braces in it are read as placeholders.
            sb.AppendFormat(GetResource(@event.GetType().Name));

            sb.AppendLine();
            sb.AppendLine(@event.Message);

            AsHumanReadableMessage = sb.ToString();
        }


        public void Visit(SecurityScaleItemNotFoundEvent @event)
        {
            var sb = new StringBuilder();
            // Passing 0 as the weight leaves the weight out of the article description. Every call
            // in this class does the same.
            sb.AppendFormat("{0}", FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0));

            // Not all scales implement the DeltaWeight property, so we better not assume some specific value
            if (@event.DeltaWeight > 0)
            {
                sb.AppendLine();
                // The cast to decimal before dividing keeps the fraction: a DeltaWeight of 1250
                // gives 1.25, where integer division would give 1.
                sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name + ".Line1"), (decimal) @event.DeltaWeight/1000));
            }

            sb.AppendLine();
            // The closing line is added whether or not the weight line was shown.
            sb.AppendLine(GetResource(@event.GetType().Name + ".Line2"));

            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleItemWeightNotFoundEvent @event)
        {
             var sb = new StringBuilder();
            sb.AppendFormat("{0}", FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0));

            sb.AppendLine();
            // Unlike the item-not-found event, this delta line is always shown. Only the
            // most-frequent-weight line below depends on a positive value.
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name + ".Line1"), (decimal) @event.DeltaWeight/1000));

            if (@event.MostFrequentWeight > 0)
            {
                sb.AppendLine();
                sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name + ".Line2"), (decimal) @event.MostFrequentWeight/1000));
            }

            AsHumanReadableMessage = sb.ToString();
        }
        
        public void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}", FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0));
            sb.AppendLine();
            // Both the delta and the most frequent weight are shown unconditionally, even when
            // they are zero.
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name + ".Line1"), (decimal)@event.DeltaWeight / 1000));
            sb.AppendLine();
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name + ".Line2"), (decimal)@event.MostFrequentWeight / 1000));

            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleItemWeightAcceptedEvent @event)
        {
            // The resource text is the format, and the article description is its only argument.
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name),
                FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0));
        }
        
        public void Visit(SecurityScaleItemWeightRejectedEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0));
        }

        public void Visit(SecurityScaleNotEmptyEvent @event)
        {
            var sb = new StringBuilder();
            // Two resource lines are written on separate lines; this event puts no values of its
            // own into the text.
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line1"));
            sb.AppendLine();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line2"));
            
            AsHumanReadableMessage = sb.ToString();
        }

        /// <summary>
        /// The adding, added and abandoned-add events share one shape: the resource format with the
        /// article description as its argument.
        /// </summary>
        public void Visit(SecurityScaleReceiptItemAddingEvent @event)
        {
            var sb = new StringBuilder();
            sb.Append(GetFormatted(GetResource(@event.GetType().Name),
                FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0)));
           
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleReceiptItemAddedEvent @event)
        {
            var sb = new StringBuilder();
            sb.Append(GetFormatted(GetResource(@event.GetType().Name),
                FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0)));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
        {
            var sb = new StringBuilder();
            sb.Append(GetFormatted(GetResource(@event.GetType().Name), FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0)));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleReceiptItemsRemovingEvent @event)
        {
            var sb = new StringBuilder();
            // All removed items go into one text, their descriptions joined with "; ". An empty
            // Items list gives an empty argument.
            sb.Append(GetFormatted(GetResource(@event.GetType().Name),
                string.Join("; ",
                            @event.Items.Select(
                                i => FormattersHelper.GetAsString(i.Article, i.Plu, i.Quantity, 0)))));

           AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleReceiptItemRemovedEvent @event)
        {
            var sb = new StringBuilder();
            sb.Append(GetFormatted(GetResource(@event.GetType().Name), FormattersHelper.GetAsString(@event.Article, @event.Plu, @event.Quantity, 0)));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleUnexpectedAddEvent @event)
        {
            var sb = new StringBuilder();
            // DeltaWeight divided by 1000 is the only argument of the resource format. The
            // unexpected and ignored add and remove events below all follow this pattern.
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.DeltaWeight / 1000));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleUnexpectedRemoveEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.DeltaWeight / 1000));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleIgnoredUnexpectedAddEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.DeltaWeight / 1000));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleIgnoredUnexpectedRemoveEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.DeltaWeight / 1000));
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleWeightOverloadedEvent @event)
        {
            // Events that carry no data map straight to their resource text, with no formatting
            // applied.
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleWeightReconciledEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleErrorNoLightItemEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line1"));
            sb.AppendLine();
            // Only the article name is inserted here, not the full description with PLU and
            // quantity.
            sb.Append(GetFormatted(GetResource(@event.GetType().Name + ".Line2"), @event.Article.ArticleName));
           
            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleReceiptClearEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        /// <summary>
        /// Visit the specified event visitor.
        /// </summary>
        /// <param name="event">The event visitor.</param>
        public void Visit(SecurityScaleReceiptClearedEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleTareEvent @event)
        {
            // The tare weight and the customer bag weights use the same divide-by-1000 display as
            // the delta weights.
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.Weight / 1000);
        }

        public void Visit(SecurityScaleCustomerOwnBagEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.OwnBagWeight / 1000);
        }

        public void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.OwnBagWeight / 1000);
        }

        public void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.OwnBagWeight / 1000);
        }

        public void Visit(SecurityScaleItemHasLightWeightsEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line1"));
            sb.AppendLine();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line2"));

            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleItemHasNonLightWeightsEvent @event)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line1"));
            sb.AppendLine();
            sb.AppendFormat(GetResource(@event.GetType().Name + ".Line2"));

            AsHumanReadableMessage = sb.ToString();
        }

        public void Visit(SecurityScaleWeightOverloadRiskEvent @event)
        {
            // WeightToOverload is passed as it is, without the division by 1000 applied to the
            // other weights.
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), (decimal)@event.WeightToOverload);
        }

        public void Visit(SecurityScaleTransactionStartEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleTransactionEndEvent @event)
        {
            AsHumanReadableMessage = GetResource(@event.GetType().Name);
        }

        public void Visit(SecurityScaleItemWeightsRemovedEvent @event)
        {
            // Events about stored article weights and settings insert only the PLU into their
            // resource text.
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), @event.ArticlePlu);
        }

        public void Visit(SecurityScaleItemModifyToleranceEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), @event.ArticlePlu);
        }

        public void Visit(SecurityScaleItemModifyClassificationEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), @event.ArticlePlu);
        }

        public void Visit(SecurityScaleItemCreatedEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), @event.ArticlePlu);
        }

        public void Visit(SecurityScaleItemWeightCreatedEvent @event)
        {
            AsHumanReadableMessage = GetFormatted(GetResource(@event.GetType().Name), @event.ArticlePlu);
        }

        #region Helper functions

        /// <summary>
        /// Formats with the translation source's current culture rather than the thread culture,
        /// which decides for example the decimal separator in 1.25.
        /// </summary>
        private string GetFormatted(string format, params object[] parameters)
        {
            return string.Format(TranslationSource.Instance.CurrentCulture, format, parameters);
        }
        
        private string GetResource(string resourceId)
        {
            // Prefixes the resource id, so SecurityScaleTareEvent becomes
            // "SecurityScale.EventDescription.SecurityScaleTareEvent". Renaming an event class
            // therefore changes which text is looked up.
            return TranslationSource.Instance["SecurityScale.EventDescription." + resourceId];
        }

        #endregion
    }
}
