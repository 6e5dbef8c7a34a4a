/*
 * Adapts a barcode scanner driver for the checkout. Init fills the properties, Driver among them,
 * from the configuration node, opens the driver, starts a background read loop and registers the
 * adapter with the shared scanner manager. Each code read is split into barcode and add-on and
 * published as a BarcodeEnteredEvent through the Caliburn event aggregator. Enable and Disable
 * pass straight to the driver.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SelfCheckout.Base.Interfaces.Entities;
using Caliburn.Micro;
using CashRegister.Entities;
using Core.Configuration;
using Core.LowLevelTools;
using Core.Plugins;
using Core.Resources;
using Core.Types;
using log4net;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Utils;

namespace CashRegister.Devices
{
    /// <summary>
    /// Adapter wrapping a barcode Scanner
    /// </summary>
    internal class BarCodeScanner : IBarCodeScanner
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(BarCodeScanner));
        public IBarCodeScannerDriver Driver { get; set; }
        #region IDevice

        /// <summary>
        /// Inicjalizacja urządzenia
        /// </summary>
        /// <param name="node">Parametry konfiguracyjne</param>
        public void Init(Node node)
        {
            // If the node leaves Driver unset, the Open call below throws on null.
            Autoconf.Assemble(this, node);

            if (Driver.Open())
            {
                // Reading starts only after Open succeeds. The task is not awaited and its loop
                // never exits, so it reads for the life of the process.
                Task.Run(() => ProcessInput());
                Singleton<BarcodeScannerManager>.Instance.AddScanner(this);
            }
            else throw new IOException("Cannot open BarCodeScanner");
        }

        public void Dispose()
        {
            try
            {
                Driver.Dispose();
            }
            catch (Exception exc)
            {
                Log.Error("BarCodeScanner: " + exc.Message);
            }
        }

        #endregion

        public bool TrimNonDigits { get; set; }

        #region Proc

        private void ProcessInput()
        {
            // Drivers that can be toggled are switched on before reading, so the scanner is live
            // as soon as the loop starts.
            if (Driver.SupportsEnablingAndDisabling)
            {
                Driver.Enable();
            }

            while (true)
            {
                string received;
                // A null return means nothing was read, and the loop tries again at once without
                // sleeping.
                if ((received = Driver.GetScannedCode()) != null)
                {
                    string barcode;
                    string addOn;

                    // Splits the raw scan into the main barcode and its add-on, and both go into
                    // the event marked as scanner input.
                    BarcodeAddOnHelper.ExtractAddOnFromBarcode(received,  out barcode, out addOn);
                    IoC.Get<IEventAggregator>().PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(barcode, addOn, PluInputMode.Scanner)));
                    Thread.Sleep(250); //prevents fron reading the barcode 5 times..
                }
            }
        }

        #endregion

        public bool SupportsEnablingAndDisabling => Driver.SupportsEnablingAndDisabling;

        /// <summary>
        /// Włącz czytnik
        /// </summary>
        public void Enable()
        {
            Driver.Enable();
        }

        /// <summary>
        /// Wyłącz czytnik
        /// </summary>
        public void Disable()
        {
            Driver.Disable();
        }
    }
}
