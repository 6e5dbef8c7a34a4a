using System;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Tools;

namespace SelfCheckout.Devices.Interfaces
{
    public interface ICustomerScaleMonitor : IObservable<ScaleRead>
    {
        /// <summary>
        /// Is sale monitoring in progress
        /// </summary>
        ThreadSafeValueAccessor<bool> MonitoringInProgress { get; }

        /// <summary>
        /// Is monitoring enabled
        /// </summary>
        bool IsMonitoringEnabled();

        /// <summary>
        /// Is monitoring after receipt finalization enabled
        /// </summary>
        bool IsMonitoringAfterReceiptFinalizationEnabled();

        /// <summary>
        /// Is scanner deactivation on non zero weight enabled
        /// </summary>
        /// <returns>True if scanner deactivation is enabled; otherwise False.</returns>
        bool IsScannerDeactivationOnNonZeroWeightEnabled();
    }
}
