/*
 * Adapts one combined device whose single driver acts both as barcode scanner and as scale. The
 * Driver property is typed as a general driver and is cast on every use to the scanner or the
 * scale driver interface, so the configured driver must implement both. Init opens the driver
 * through the scanner side, then starts the read loop and registers the adapter with both the
 * scanner manager and the scale holder. Scanner reads are published as BarcodeEnteredEvent in the
 * same way as for a plain scanner, while scale calls pass through to the driver.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CashRegister.Base.Interfaces;
using CashRegister.Entities;
using Caliburn.Micro;
using Core.Configuration;
using Core.LowLevelTools;
using Core.Multithreading;
using Core.Plugins;
using Core.Resources;
using Core.Types;
using log4net;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Utils;

namespace CashRegister.Devices
{
    /// <summary>
    /// Adapter wrapping a barcode Scanner
    /// </summary>
    internal class BarCodeScannerAndScale : IBarCodeScanner, IScale
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(BarCodeScannerAndScale));

        public IDriver Driver { get;  set; }

        /// <summary>
        /// This is a direct cast. A driver lacking the scale interface throws InvalidCastException
        /// on first scale use, while a null Driver casts to null.
        /// </summary>
        private IScaleDriver ScaleDriver => (IScaleDriver)Driver;
        private IBarCodeScannerDriver BarCodeScannerDriver => (IBarCodeScannerDriver)Driver;

        #region IDevice

        /// <summary>
        /// Inicjalizacja urządzenia
        /// </summary>
        /// <param name="node">Parametry konfiguracyjne</param>
        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);

            // If Open fails nothing is registered, so the device serves neither as scanner nor as
            // scale.
            if (BarCodeScannerDriver.Open())
            {
                Task.Run(() => ProcessScannerInput());
                Singleton<BarcodeScannerManager>.Instance.AddScanner(this);
                Singleton<ScaleHolder>.Instance.RegisterScale(this);
            }
            else throw new IOException("Cannot open BarCodeScanner");
        }

        public void Dispose()
        {
            try
            {
                // Disposes the one shared driver, which ends both the scanner and the scale side.
                // Errors are logged and swallowed.
                Driver.Dispose();
            }
            catch (Exception exc)
            {
                logger.Error("BarCodeScannerAndScale: " + exc.Message);
            }
        }

        #endregion

        public bool TrimNonDigits { get; set; }

        #region Proc

        private void ProcessScannerInput()
        {
            if (BarCodeScannerDriver.SupportsEnablingAndDisabling)
            {
                BarCodeScannerDriver.Enable();
            }

            while (true)
            {
                string received;
                // Null means no code on this pass, and the loop retries at once. Only a successful
                // read is followed by the pause below.
                if ((received = BarCodeScannerDriver.GetScannedCode()) != null)
                {
                    string barcode;
                    string addOn;

                    BarcodeAddOnHelper.ExtractAddOnFromBarcode(received, out barcode, out addOn);
                    IoC.Get<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(barcode, addOn, PluInputMode.Scanner)));
                    Thread.Sleep(250); //prevents fron reading the barcode 5 times..
                }
            }
        }

        #endregion

        public bool SupportsEnablingAndDisabling => BarCodeScannerDriver.SupportsEnablingAndDisabling;

        /// <summary>
        /// Włącz czytnik
        /// </summary>
        public void Enable()
        {
            BarCodeScannerDriver.Enable();
        }

        /// <summary>
        /// Wyłącz czytnik
        /// </summary>
        public void Disable()
        {
            BarCodeScannerDriver.Disable();
        }

        public bool IsContinuousScaleReadSupported => ScaleDriver.IsContinuousScaleReadSupported;

        public IObservable<ScaleRead> Notify => ScaleDriver.Notify;

        public bool Weight()
        {
            return ScaleDriver.BeginWeighing();
        }

        public int GetWeight()
        {
            return ScaleDriver.GetWeight();
        }

        public ScaleErrorCode GetErrorCode()
        {
            // Because the cast of a null Driver yields null, an unconfigured device reports
            // UnknownError here instead of throwing.
            if (ScaleDriver == null)
            {
                return ScaleErrorCode.UnknownError;
            }
            return ScaleDriver.GetErrorCode();
        }
    }
}
