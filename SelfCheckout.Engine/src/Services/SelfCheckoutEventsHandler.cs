/*
 * Writes self-checkout events as XML fragments to a dedicated rolling log file. Suggestion
 * received and cleared events are not logged; they set or reset a static suggestion set id that
 * later product selection entries carry. Every other event goes to a private visitor whose Visit
 * overload, chosen by the event's Accept, writes an element named after the event's runtime type
 * with its time and type-specific fields. Alert changes are first turned into invoke or revoke
 * events. The logger lives in its own log4net repository, created under a lock on first use.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.ProductTrees;

namespace SelfCheckout.Engine.Services
{
    public static class SelfCheckoutEventsHandler
    {
        private class ProductTreeEventXmlSerializer : ISelfCheckoutEventVisitor
        {
            private readonly XmlWriter writer;

            /// <summary>
            /// Static and shared by all serializer instances; holds the id of the most recent
            /// suggestion set, or null after a clear.
            /// </summary>
            private static string _currentSuggestionSet;

            public static void Serialize(TextWriter writer, SelfCheckoutEvent @event)
            {
                // No XML declaration, so each log entry is a bare indented element.
                var xmlWriterSettings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, NewLineOnAttributes = true };
                // Disposing the XmlWriter flushes it, so the caller sees the complete text once
                // Serialize returns.
                using (var xmlWriter = XmlWriter.Create(writer, xmlWriterSettings))
                {
                    var visitor = new ProductTreeEventXmlSerializer(xmlWriter);
                    @event.Accept(visitor);
                }
            }

            public static void SuggestionsReceived(ProductTreeSuggestionsReceivedEvent e)
            {
                _currentSuggestionSet = e.Id;
            }

            public static void SuggestionsCleared()
            {
                _currentSuggestionSet = null;
            }

            public void Visit(ProductTreeItemSelectedEvent @event)
            {
                // A null suggestion set id yields an empty SuggestionSetId element.
                Write(new XElement(@event.GetType().Name,
                        new XElement("Time", @event.TriggerTime),
                        new XElement("PLU", @event.Product.Plu),
                        new XElement("Name", @event.Product.Name),
                        new XElement("SelectionSource", @event.Source.ToString()),
                        new XElement("SuggestionSetId", _currentSuggestionSet)));
            }

            public void Visit(OpenProductTreeBrowserEvent @event)
            {
                Write(new XElement(@event.GetType().Name, new XElement("Time", @event.TriggerTime)));
            }

            public void Visit(CloseProductTreeBrowserEvent @event)
            {
                Write(new XElement(@event.GetType().Name, new XElement("Time", @event.TriggerTime)));
            }

            public void Visit(AlertEvent alertEvent)
            {
                Write(new XElement(alertEvent.GetType().Name,
                    new XElement("Time", alertEvent.TriggerTime),
                    new XElement("Type", alertEvent.Type)));
            }

            public void Visit(OpenTransactionEvent e)
            {
                Write(new XElement(e.GetType().Name, new XElement("Time", e.TriggerTime)));
            }

            public void Visit(CloseTransactionEvent e)
            {
                Write(new XElement(e.GetType().Name,
                    new XElement("Time", e.TriggerTime),
                    new XElement("TransactionValue", e.TransactionValue),
                    new XElement("ItemsCount", e.ItemsCount)));
            }

            public void Visit(VoidTransactionEvent e)
            {
                Write(new XElement(e.GetType().Name,
                    new XElement("Time", e.TriggerTime),
                    new XElement("VoidedBy", e.Requester.ToString())));
            }

            /// <summary>
            /// Instances are created only by Serialize, one per event, around a writer that
            /// Serialize disposes.
            /// </summary>
            private ProductTreeEventXmlSerializer(XmlWriter writer)
            {
                this.writer = writer;
            }

            private void Write(XElement element)
            {
                element.WriteTo(writer);
            }
        }

        private static readonly object SyncRoot = new object();

        private static ILog _logger;

        public static void HandleEvent(SelfCheckoutEvent e)
        {
            switch (e)
            {
                case ProductTreeSuggestionsReceivedEvent j:
                    ProductTreeEventXmlSerializer.SuggestionsReceived(j);
                    return;
                case ProductTreeSuggestionsClearedEvent _:
                    ProductTreeEventXmlSerializer.SuggestionsCleared();
                    return;
                default:
                    using (var stringWriter = new StringWriter())
                    {
                        ProductTreeEventXmlSerializer.Serialize(stringWriter, e);
                        // An event whose Visit writes nothing is not logged.
                        if (stringWriter.ToString().Length > 0)
                        {
                            GetLogger().Info(stringWriter.ToString());
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Other AlertChange kinds are ignored.
        /// </summary>
        public static void HandleEvent(AlertChange value)
        {
            switch (value)
            {
                case AlertInvoked invoke:
                    HandleEvent(new AlertInvokeEvent(invoke.Alert.Type));
                    break;
                case AlertRevoked revoke:
                    HandleEvent(new AlertRevokeEvent(revoke.Alert.Type));
                    break;
            }
        }

        /// <summary>
        /// On first use the dedicated repository is created; if that throws, the error is logged
        /// and the class logger from the default repository is cached instead, so creation is not
        /// tried again.
        /// </summary>
        public static ILog GetLogger()
        {
            lock (SyncRoot)
            {
                if (_logger == null)
                {
                    try
                    {
                        CreateLoggerRepository();
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger(typeof(SelfCheckoutEventsHandler)).Error(ex);
                        _logger = LogManager.GetLogger(typeof(SelfCheckoutEventsHandler));
                        return _logger;
                    }
                    // Falls back to the class logger of the default repository if the named logger
                    // is not returned.
                    _logger = LogManager.GetLogger(RepositoryName, LoggerName)
                              ?? LogManager.GetLogger(typeof(SelfCheckoutEventsHandler));
                }
            }
            return _logger;
        }

        private static void CreateLoggerRepository()
        {
            // Rolls by both size and date, keeping up to 100 backups of at most 5 MB each, and
            // writes only the message text, one per line.
            var appender = new RollingFileAppender
            {
                File = @"logs\SelfCheckoutEvents.log",
                ImmediateFlush = true,
                AppendToFile = true,
                MaximumFileSize = "5MB",
                MaxSizeRollBackups = 100,
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                Name = "SelfCheckoutEventsEventAppender",
                Layout = new PatternLayout("%message%newline")
            };
            // log4net applies the property values set above only once ActivateOptions runs.
            appender.ActivateOptions();
            // Creates the named repository and attaches the appender to its root, keeping these
            // entries apart from the application's other logs.
            log4net.Config.BasicConfigurator.Configure(LoggerManager.CreateRepository(RepositoryName), appender);
        }

        private static string RepositoryName => "SelfCheckoutEventsRepository";
        private static string LoggerName => "SelfCheckoutEventsLogger";
    }
}
