/*
 * Keeps the security scale events of the current transaction, derives a live transaction view from
 * them, writes each event as XML to a dedicated rolling log file, and pushes each event to
 * subscribers. UpdateHistory is the single entry point. It appends the event under the lock,
 * queues serialization on the thread pool, runs the view-building visitor, and then notifies
 * observers. The event list, basket, own-bag weight and smooth-finish flag are shared state
 * guarded by syncEventHistory. A transaction end event trims the history up to that end and clears
 * the view. Because item and own-bag events use Basket, a start event must come before them in
 * each transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.Interfaces.Helpers;

#endregion

namespace SelfCheckout.SecurityScale.Helpers
{
    /// <summary>
    /// Serves as history store, event source and transaction view at once, so components reading
    /// the view and components listening for events share one instance.
    /// </summary>
    internal class EventHistoryManager : IEventHistoryManager, IObservable<SecurityScaleEvent>, IEventHistoryUpdater, ISecurityScaleTransactionView
    {
        #region Fields

        /// <summary>
        /// Observers get only the events published after they subscribe; the history is not
        /// replayed to late subscribers.
        /// </summary>
        private readonly Subject<SecurityScaleEvent> eventHistoryObservers = new Subject<SecurityScaleEvent>();
        /// <summary>
        /// Single lock for the event list and the view fields; property accessors and the view
        /// builder both take it.
        /// </summary>
        private readonly object syncEventHistory = new object();

        /// <summary>
        /// Holds events since the last transaction end, because each end event removes everything
        /// up to and including itself.
        /// </summary>
        private readonly List<SecurityScaleEvent> eventHistory = new List<SecurityScaleEvent>();
        /// <summary>
        /// One shared instance, so the log4net repository and logger are set up once and reused for
        /// every event.
        /// </summary>
        private readonly SecurityScaleEventHistorySerializationStrategy serializationStrategy = new SecurityScaleEventHistorySerializationStrategy();

        /// <summary>
        /// Weight of the customer's own bag; it is zero when no bag was confirmed or after a
        /// rejection or transaction end.
        /// </summary>
        private int customerOwnBagWeight;
        /// <summary>
        /// Null between transactions: it is set by start events and cleared by the end event.
        /// </summary>
        private ISecurityScaleBasket basket;
        private bool previousTransactionFinishedSmoothly;

        #endregion

        #region Properties

        /// <inheritdoc />
        public int CustomerOwnBagWeight
        {
            // Reads and writes go through the lock so that threads calling UpdateHistory and
            // threads reading the view see consistent values.
            get { lock (syncEventHistory) { return customerOwnBagWeight; } }
            private set { lock (syncEventHistory) { customerOwnBagWeight = value; } }
        }

        /// <inheritdoc />
        public ISecurityScaleBasket Basket
        {
            get { lock (syncEventHistory) { return basket; } }
            private set { lock (syncEventHistory) { basket = value; } }
        }

        /// <inheritdoc />
        public bool PreviousTransactionFinishedSmoothly
        {
            // Has no public setter; only the view builder changes it, when a receipt-cleared event
            // arrives.
            get { lock (syncEventHistory) { return previousTransactionFinishedSmoothly; } }
        }

        #endregion

        #region Public Functions

        /// <inheritdoc />
        public IEnumerable<SecurityScaleEvent> GetHistory()
        {
            // Returns a copy, so callers can enumerate it while other threads append or trim the
            // live list.
            lock (syncEventHistory) { return eventHistory.ToList(); }
        }

        /// <inheritdoc />
        public void UpdateHistory(SecurityScaleEvent @event)
        {
            // The event is added before the visitor runs, so the transaction-end handler finds the
            // current end event in the list when it searches.
            lock (syncEventHistory) { eventHistory.Add(@event); }
            // Serialization runs on the thread pool, so the caller doesn't wait for file I/O; the
            // caller never sees exceptions thrown there.
            Task.Run(() => serializationStrategy.Serialize(@event));
            // The view is updated before observers are notified, so a subscriber that reads Basket
            // or CustomerOwnBagWeight sees state that already reflects this event.
            @event.Accept(new SecurityScaleTransactionViewBuilder(this));
            eventHistoryObservers.OnNext(@event);
        }

        /// <inheritdoc />
        public IDisposable Subscribe(IObserver<SecurityScaleEvent> observer)
        {
            // Disposing the returned handle removes the observer from the subject.
            return eventHistoryObservers.Subscribe(observer);
        }

        #endregion

        #region Private Types

        /// <summary>
        /// Turns events into changes to the owning manager's view; only the event types overridden
        /// here change anything, and the rest go to the base class's Visit.
        /// </summary>
        private class SecurityScaleTransactionViewBuilder : SecurityScaleEventNullVisitor
        {
            private readonly EventHistoryManager eventHistoryManager;

            public SecurityScaleTransactionViewBuilder(EventHistoryManager eventHistoryManager)
            {
                // Writes through the manager's private setters and fields, which a nested class is
                // allowed to reach.
                this.eventHistoryManager = eventHistoryManager;
            }

            public override void Visit(SecurityScaleTransactionStartEvent @event)
            {
                // Each start replaces any existing basket with an empty one, so items from an
                // earlier transaction never carry over.
                eventHistoryManager.Basket = new SecurityScaleBasketManager();
            }

            public override void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
            {
                eventHistoryManager.Basket = new SecurityScaleBasketManager();
            }

            public override void Visit(SecurityScaleReceiptItemAddedEvent @event)
            {
                // Assumes a start event has already created Basket in this transaction.
                eventHistoryManager.Basket.Add(@event.Plu, @event.Quantity, @event.Weight);
            }

            public override void Visit(SecurityScaleReceiptItemRemovedEvent @event)
            {
                // Among the basket items matching PLU and quantity, picks the one whose recorded
                // security weight is closest to the measured weight change. Example: items at 500
                // and 520 with DeltaWeight 515 give distances 15 and 5, so the 520 item is chosen.
                // OrderBy is stable, so on a tie the first item returned by GetBasketItems wins.
                var lastRemovedItem = eventHistoryManager.Basket
                    .GetBasketItems(@event.Plu, @event.Quantity)
                    .Select(bi => new {Item = bi, Distance = Math.Abs(bi.SecurityWeight - @event.DeltaWeight)})
                    .OrderBy(a => a.Distance)
                    .Select(a => a.Item)
                    .FirstOrDefault();

                // When no basket item matches, the removal is still passed on, with a security
                // weight of 0.
                eventHistoryManager.Basket.Remove(@event.Plu, @event.Quantity, lastRemovedItem?.SecurityWeight ?? 0);
            }

            public override void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
            {
                // The bag weight is both remembered and added to the basket as unrelated weight,
                // so the basket's total accounts for the bag.
                eventHistoryManager.CustomerOwnBagWeight = @event.OwnBagWeight;
                eventHistoryManager.Basket.AddUnrelatedWeight(@event.OwnBagWeight);
            }

            public override void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
            {
                // A rejection clears only the stored weight; the basket is left unchanged.
                eventHistoryManager.CustomerOwnBagWeight = 0;
            }

            public override void Visit(SecurityScaleTransactionEndEvent @event)
            {
                // Reads the private list directly and locks it with the same object UpdateHistory
                // uses, so the trim can't interleave with an append or a GetHistory copy.
                var history = eventHistoryManager.eventHistory;

                lock (eventHistoryManager.syncEventHistory)
                {
                    // Finds the first end event in the list. Each end trims the list, so this is
                    // normally the event being handled. Example: [Start, Added, Added, End] gives
                    // index 3, and RemoveRange(0, 4) leaves the list empty.
                    var finishedTransationIndex = history.FindIndex(e => e is SecurityScaleTransactionEndEvent);

                    // Returning here also skips the reset of bag weight and basket below.
                    if (finishedTransationIndex == -1)
                        return;

                    history.RemoveRange(0, finishedTransationIndex + 1);
                }

                // These calls run outside the lock block; each setter takes the lock itself.
                eventHistoryManager.CustomerOwnBagWeight = 0;
                eventHistoryManager.Basket = null;
            }

            public override void Visit(SecurityScaleReceiptClearedEvent @event)
            {
                // True only for a WeightOnExit of exactly 0; any other value, including a negative
                // one, counts as not smooth.
                eventHistoryManager.previousTransactionFinishedSmoothly = @event.WeightOnExit == 0;
            }
        }

        /// <summary>
        /// Writes each event as an XML fragment through a log4net logger in its own repository,
        /// which is created the first time it is needed.
        /// </summary>
        private class SecurityScaleEventHistorySerializationStrategy
        {
            #region Fields

            /// <summary>
            /// Guards the lazy creation of the logger, because Serialize is called from several
            /// thread-pool tasks at once.
            /// </summary>
            private readonly object syncRoot = new object();

            /// <summary>
            /// Cached after the first GetLogger call, whether or not repository creation succeeded.
            /// </summary>
            private ILog logger;

            private const string RepositoryName = "SecurityScaleEventRepository";
            private const string LoggerName = "SecurityScaleEventLogger";

            #endregion

            /// <summary>
            /// Each event becomes one Info message whose text is the full XML element.
            /// </summary>
            public void Serialize(SecurityScaleEvent @event)
            {
                using (var writer = new StringWriter())
                {
                    // The inner using block disposes the XmlWriter before this returns, which
                    // flushes its output into the StringWriter before ToString reads it.
                    SecurityScaleEventXmlSerializer.Serialize(writer, @event);
                    GetLogger().Info(writer.ToString());
                }
            }

            #region Private Functions

            private ILog GetLogger()
            {
                lock (syncRoot)
                {
                    if (logger == null)
                    {
                        try
                        {
                            // If creating the repository throws, the error is logged through the
                            // default repository and that default logger is cached, so no later
                            // call tries again.
                            CreateLoggerRepository();
                        }
                        catch (Exception ex)
                        {
                            LogManager.GetLogger(typeof(SecurityScaleEventHistorySerializationStrategy)).Error(ex);
                            logger = LogManager.GetLogger(typeof(SecurityScaleEventHistorySerializationStrategy));
                            return logger;
                        }

                        // Falls back to the default repository's class logger if the named lookup
                        // yields null.
                        logger = LogManager.GetLogger(RepositoryName, LoggerName) ?? LogManager.GetLogger(typeof(SecurityScaleEventHistorySerializationStrategy));
                    }
                }

                return logger;
            }

            private void CreateLoggerRepository()
            {
                // Relative path, resolved against the process's current directory. Composite mode
                // rolls over by date and also at 5 MB, and keeps up to 100 backups. The layout
                // writes only the message and a newline, so the file holds nothing but the XML
                // fragments.
                var appender = new RollingFileAppender
                {
                    File = "logs\\SecurityScale.log",
                    ImmediateFlush = true,
                    AppendToFile = true,
                    MaximumFileSize = "5MB",
                    MaxSizeRollBackups = 100,
                    RollingStyle = RollingFileAppender.RollingMode.Composite,
                    Name = "SecurityScaleEventAppender",
                    Layout = new PatternLayout("%message%newline")
                };

                // log4net appenders need ActivateOptions after their properties are set and before
                // first use; without it the file settings don't take effect.
                appender.ActivateOptions();

                var repository = LoggerManager.CreateRepository(RepositoryName);
                // Attaches the appender to this repository alone, so these entries stay out of the
                // application's other log configuration.
                BasicConfigurator.Configure(repository, appender);
            }

            #endregion

            #region Private Types

            /// <summary>
            /// Visitor that writes one XML element per event. The element is named after the
            /// event's runtime type and holds TriggerTime plus that type's own fields.
            /// </summary>
            private class SecurityScaleEventXmlSerializer : ISecurityScaleEventVisitor
            {
                #region Public Functions

                public static void Serialize(TextWriter writer, SecurityScaleEvent @event)
                {
                    // With the declaration omitted, the logged fragments can follow one another in
                    // the file. Indenting with a new line for each attribute keeps each value on
                    // its own line.
                    var settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, NewLineOnAttributes = true };

                    using (var xmlWriter = XmlWriter.Create(writer, settings))
                    {
                        var serializer = new SecurityScaleEventXmlSerializer(xmlWriter);
                        // Double dispatch selects the Visit overload that matches the event's
                        // concrete type.
                        @event.Accept(serializer);
                    }
                }

                #endregion

                #region ISecurityScaleEventVisitor Members

                public void Visit(SecurityScaleErrorGeneralEvent @event)
                {
                    // For the event types that follow, the child element names become the tag
                    // names in the log file, so changing them changes the format of the log.
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Message", @event.Message)));
                }

                public void Visit(SecurityScaleItemNotFoundEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleItemWeightNotFoundEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("DeltaWeight", @event.DeltaWeight),
                        new XElement("MostFrequentWeight", @event.MostFrequentWeight)));
                }

                public void Visit(SecurityScaleItemWeightGreaterOrLessEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("DeltaWeight", @event.DeltaWeight),
                        new XElement("MostFrequentWeight", @event.MostFrequentWeight)));
                }

                public void Visit(SecurityScaleItemWeightAcceptedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                public void Visit(SecurityScaleItemWeightRejectedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                public void Visit(SecurityScaleNotEmptyEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleReceiptItemAddingEvent @event)
                {
                    var xElement = new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity));

                    // The security weight and the item weight are optional, so each child element
                    // appears only when the add request reports that value.
                    int securityWeight;
                    if (@event.AddRequest.HasSecurityWeight(out securityWeight))
                    {
                        xElement.Add(new XElement("SecurityWeight", securityWeight));
                    }

                    int itemWeight;
                    if (@event.AddRequest.IsWeighingItem(out itemWeight))
                    {
                        xElement.Add(new XElement("Weight", itemWeight));
                    }

                    Write(xElement);
                }

                public void Visit(SecurityScaleReceiptItemAddedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("IsLightItem", @event.IsLightItem),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                public void Visit(SecurityScaleAbandonReceiptAddItemEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity)));
                }

                public void Visit(SecurityScaleReceiptItemsRemovingEvent @event)
                {
                    // Each removed item becomes an Item element holding Plu and Quantity inside a
                    // single Items element.
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Items", @event.Items.Select(i => new XElement("Item",
                                new XElement("Plu", i.Plu),
                                new XElement("Quantity", i.Quantity))))));
                }

                public void Visit(SecurityScaleReceiptItemRemovedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.Plu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleUnexpectedAddEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleUnexpectedRemoveEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleIgnoredUnexpectedAddEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleIgnoredUnexpectedRemoveEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("DeltaWeight", @event.DeltaWeight)));
                }

                public void Visit(SecurityScaleWeightOverloadedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleWeightReconciledEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleErrorNoLightItemEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleReceiptClearEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleReceiptClearedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("WeightOnExit", @event.WeightOnExit)));
                }

                public void Visit(SecurityScaleTareEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleCustomerOwnBagEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("OwnBagWeight", @event.OwnBagWeight)));
                }

                /// <summary>
                /// Logs only TriggerTime, even though the view builder reads OwnBagWeight from this
                /// event type.
                /// </summary>
                public void Visit(SecurityScaleCustomerOwnBagConfirmedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleCustomerOwnBagRejectedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleItemHasLightWeightsEvent @event)
                {
                    // The ArticlePlu property is written under the tag "Plu", so entries from
                    // article-level events use the same tag as entries from receipt item events.
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu)));
                }

                public void Visit(SecurityScaleItemHasNonLightWeightsEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu)));
                }

                public void Visit(SecurityScaleWeightOverloadRiskEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleTransactionStartEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleTransactionStartWithInitialBasketEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleTransactionEndEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime)));
                }

                public void Visit(SecurityScaleItemWeightsRemovedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                public void Visit(SecurityScaleItemModifyToleranceEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu),
                        new XElement("Tolerance", @event.Tolerance)));
                }

                public void Visit(SecurityScaleItemModifyClassificationEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu),
                        new XElement("IsLightItem", @event.IsLightItem)));
                }

                /// <summary>
                /// Writes the item's tolerance, classification, quantity and weight as one element.
                /// </summary>
                public void Visit(SecurityScaleItemCreatedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu),
                        new XElement("Tolerance", @event.Tolerance),
                        new XElement("IsLightItem", @event.IsLightItem),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                public void Visit(SecurityScaleItemWeightCreatedEvent @event)
                {
                    Write(new XElement(@event.GetType().Name,
                        new XElement("TriggerTime", @event.TriggerTime),
                        new XElement("Plu", @event.ArticlePlu),
                        new XElement("Quantity", @event.Quantity),
                        new XElement("Weight", @event.Weight)));
                }

                #endregion

                #region Private Functions

                /// <summary>
                /// Private constructor: instances are created only inside the static Serialize,
                /// each bound to a fresh XmlWriter.
                /// </summary>
                private SecurityScaleEventXmlSerializer(XmlWriter writer)
                {
                    this.writer = writer;
                }

                private void Write(XElement element)
                {
                    // Adds the element to the shared XmlWriter; the output reaches the underlying
                    // TextWriter when Serialize disposes the writer.
                    element.WriteTo(writer);
                }

                #endregion

                #region Fields

                private readonly XmlWriter writer;

                #endregion
            }

            #endregion
        }
    }

    #endregion
}
