/*
 * Keeps the latest customer scale reading in a thread-safe holder that the status endpoint reads
 * on demand. The constructor subscribes to the monitor only when monitoring is enabled; otherwise
 * the state keeps its initial zero-weight Idle value. Each read first passes the communication
 * guard, and unknown reads count as guard failures. A CheckException from the guard replaces the
 * state with a transmission error. Known reads are dispatched by type to an overload that stores a
 * new state object.
 */
using System;
using System.Reactive.Linq;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Tools;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.Plugins.StatusReport
{
    internal class CustomerScaleStatusProvider
    {
        private readonly IDisposable subscription;
        public CustomerScaleState ScaleState => scaleState.Value;
        private readonly SimpleGuard communicationGuard = new SimpleGuard();
        /// <summary>
        /// This starting value means ScaleState is never null, even before the first read arrives.
        /// </summary>
        private readonly ThreadSafeValueAccessor<CustomerScaleState> scaleState = new ThreadSafeValueAccessor<CustomerScaleState>(new CustomerScaleState {NetWeight = 0m, TareWeight = 0m, WeighingStatus = WeightRead.WeighingStatus.Idle});

        public CustomerScaleStatusProvider([NotNull] ICustomerScaleMonitor monitor)
        {
            if (monitor.IsMonitoringEnabled())
                subscription = monitor.AsObservable().Subscribe(UpdateWeight);
        }

        private void UpdateWeight([NotNull] ScaleRead scaleRead)
        {
            try
            {
                // If Check throws, the catch below records a failure and publishes a transmission
                // error instead of handling this read.
                communicationGuard.Check();

                // An unknown read counts as a guard failure but leaves the stored state unchanged.
                if (scaleRead is UnknownRead)
                    communicationGuard.Fail();
                else
                {
                    communicationGuard.Success();
                    // Any read type not matched here leaves the state unchanged.
                    switch (scaleRead)
                    {
                        case WeightRead weightRead:
                            UpdateWeight(weightRead);
                            break;
                        case TimeoutRead timeoutRead:
                            UpdateWeight(timeoutRead);
                            break;
                        case WeightOverloadRead overloadRead:
                            UpdateWeight(overloadRead);
                            break;
                    }
                }
            }
            catch (SimpleGuard.CheckException)
            {
                communicationGuard.Fail();

                OnTransmissionError();
            }
        }

        private void OnTransmissionError()
        {
            // Weights are zeroed and Error is set, so the report shows 0, 0, Idle and
            // TransmissionError.
            scaleState.Value = new CustomerScaleState {NetWeight = 0, TareWeight = 0, WeighingStatus = WeightRead.WeighingStatus.Idle, Error = ScaleErrorCode.TransmissionError};
        }

        private void UpdateWeight(WeightRead scaleRead)
        {
            scaleState.Value = new CustomerScaleState {NetWeight = scaleRead.NetWeight, TareWeight = scaleRead.TareWeight, WeighingStatus = scaleRead.Status};
        }

        private void UpdateWeight(TimeoutRead timeoutRead)
        {
            // A timeout is reported like an idle, empty scale and clears any earlier error.
            scaleState.Value = new CustomerScaleState {NetWeight = 0, TareWeight = 0, WeighingStatus = WeightRead.WeighingStatus.Idle};
        }

        private void UpdateWeight(WeightOverloadRead overloadRead)
        {
            // Only Error is set, so the weights and status in this state are null.
            scaleState.Value = new CustomerScaleState {Error = ScaleErrorCode.WeightExceeded};
        }

        /// <summary>
        /// Every update stores a new instance, and no instance is modified after it is stored.
        /// </summary>
        public class CustomerScaleState
        {
            public decimal? NetWeight { get; set; }
            public decimal? TareWeight { get; set; }
            public WeightRead.WeighingStatus? WeighingStatus { get; set; }
            public ScaleErrorCode? Error { get; set; }
        }
    }
}
