/*
 * Turns selected alerts into pager signals. Init passes the pager to Autoconf.Assemble with the
 * node, builds Signal objects from Signals, indexes them by event key through SignalEventMappings,
 * and registers the pager with the PagerManager singleton. Notify filters the alert type,
 * translates it to an event key and sends the matching signal through the driver. Alerts with no
 * mapped signal are dropped silently.
 */
using System;
using System.Collections.Generic;
using Core.Configuration;
using SelfCheckout.Devices.Interfaces.Pagers;
using CashRegister.Base.Interfaces;
using SelfCheckout.Devices.Configurations;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using log4net;
using Core.Plugins;
using Core.Types;


namespace SelfCheckout.Devices.Pagers
{
    class Pager : IPager, IDevice, IDisposable
    {
        public IDriver Driver {get; set; }

        public List<PagerSignal> Signals { get; set; } 
        public List<PagerSignalToEventMapping> SignalEventMappings { get; set; }

        readonly Dictionary<String, Signal> signalDictionary = new Dictionary<String, Signal>();
        private readonly ILog log = LogManager.GetLogger(typeof(Pager));




        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);
            InitializePager();
        }

        public void Notify(Alert alert)
        {
            if (!IsMonitoredAlert(alert))
            {
                return;
            }

            Signal signal;

            // The dictionary holds only event keys that appeared in SignalEventMappings with a
            // signal that was built successfully.
            if (!signalDictionary.TryGetValue(ConvertAlertToNotificationReason(alert), out signal))
            {
                return;
            }

           PagerDriver.SendSignal(signal);
        }

        public void Dispose()
        {
            // A Driver that is not IDisposable fails the cast, and that exception is caught and
            // logged like any other disposal error.
            try
            {
                ((IDisposable)Driver).Dispose();
            }
            catch (Exception ex)
            {
                log.Error("Pager: " + ex.Message);
            }
        }

        private void InitializePager()
        {
            var signals = new Dictionary<string, Signal>();
            foreach (var signalSettings in Signals)
            {
                // A signal with a bad diode number, or a second signal reusing a name, throws
                // inside this try and is logged and skipped.
                try
                {
                    var signal = CreateSignal(signalSettings);
                    signals.Add(signal.Name, signal);
                }
                catch (Exception ex)
                {
                    log.Error("Error while parsing signal: " + ex.Message);
                }
            }

            foreach (var mapping in SignalEventMappings)
            {
                Signal signal;
                // Mappings that name an unknown or skipped signal are ignored.
                if (signals.TryGetValue(mapping.Signal, out signal))
                {
                    // A second mapping for the same event throws out of Init before RegisterPager
                    // runs.
                    RegisterSignal(mapping.Event, signal);
                }
            }

            Singleton<PagerManager>.Instance.RegisterPager(this);
        }

        private Signal CreateSignal(PagerSignal node)
        {
            // Diode numbers must run from 1 to 8. For example, 0 or 9 causes InitializePager to
            // skip the signal.
            if (node.DiodeNumber < 1 || node.DiodeNumber > 8)
            {
                throw new Exception("Wrong LED Number");
            }

            return new Signal(node.Name, node.DiodeNumber, node.LightTimeInMs, node.VibrationTimeInMs, node.RestTimeInMs, node.SignalTimeInMs, node.Mode);
        }

        private void RegisterSignal(string notificationReason, Signal signal)
        {
            if (signalDictionary.ContainsKey(notificationReason))
            {
                throw new Exception(string.Format("Signal for type {0} already registered!", notificationReason));
            }

            signalDictionary.Add(notificationReason, signal);
        }

        private bool IsMonitoredAlert(Alert alert)
        {
            // AssistanceRequested counts only when its message text is null or empty.
            return alert.Type == "AgeVerificationRequired"
                   || alert.Type == "VisualVerificationRequired"
                   || alert.Type == "PaperEnding"
                   || alert.Type == "MessageAwaiting"
                   || (alert.Type == "AssistanceRequested" && string.IsNullOrEmpty(alert.Message.GetText()))
                   || alert.Type == "MachineIdle"
                   || alert.Type == "AgeConfirmationRequired"
                   || alert.Type == "PaymentError"
                   || alert.Type == "VisualConfirmationRequired";
        }

        private string ConvertAlertToNotificationReason(Alert alert)
        {
            // The result is the event key looked up in signalDictionary. For example,
            // VisualConfirmationRequired maps to the key VisualVerificationRequired, while
            // VisualVerificationRequired maps to ArticleForVisualVerification. Every type accepted
            // by IsMonitoredAlert has a case, so Notify never reaches default.
            switch (alert.Type)
            {
                case "AgeVerificationRequired":
                    return "AgeArticleOnReceipt";
                case "VisualVerificationRequired":
                    return "ArticleForVisualVerification";
                case "PaperEnding":
                    return "PaperEnding";
                case "MessageAwaiting":
                    return "MessageAwaiting";
                case "AssistanceRequested":
                    return "CustomerSummon";
                case "MachineIdle":
                    return "MachineIdle";
                case "AgeConfirmationRequired":
                    return "AgeConfirmationRequied";
                case "PaymentError":
                    return "PaymentError";
                case "VisualConfirmationRequired":
                    return "VisualVerificationRequired";
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// The cast fails when Notify runs if the configured driver does not implement
        /// IPagerDriver.
        /// </summary>
        private IPagerDriver PagerDriver
        {
            get { return (IPagerDriver)Driver; }
        }
    }
}
