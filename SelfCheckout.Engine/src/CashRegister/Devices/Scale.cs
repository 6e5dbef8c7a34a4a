/*
 * Wraps a scale driver and registers itself with the shared scale holder at Init. Every scale call
 * is passed straight to the driver, and only GetErrorCode guards against a missing driver.
 */
using System;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Resources;
using Core.Types;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;

namespace CashRegister.Devices
{
    /// <summary>
    /// Scale
    /// </summary>
    internal class Scale : IScale
    {
        public IScaleDriver Driver { get; set; }

        #region IDevice

        /// <summary>
        /// Inicjalizacja urządzenia
        /// </summary>
        /// <param name="node">Parametry konfiguracyjne</param>
        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);
            Singleton<ScaleHolder>.Instance.RegisterScale(this);
        }

        public bool IsContinuousScaleReadSupported => Driver.IsContinuousScaleReadSupported;
        public IObservable<ScaleRead> Notify => Driver.Notify;

        /// <summary>
        /// Wykonaj ważenie
        /// </summary>
        /// <returns>Czy ważenieędzie kontynuowane</returns>
        public bool Weight()
        {
            // Only starts the weighing and returns the driver's answer. The weight comes
            // separately from GetWeight or the Notify stream.
            return Driver.BeginWeighing();
        }

        public int GetWeight()
        {
            return Driver.GetWeight();
        }

        public ScaleErrorCode GetErrorCode()
        {
            if (Driver == null)
            {
                return ScaleErrorCode.UnknownError;
            }
            return Driver.GetErrorCode();
        }

        /// <summary>
        /// Nothing is released here, and the driver is not disposed by this adapter.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
