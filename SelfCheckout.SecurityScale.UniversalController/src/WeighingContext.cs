/*
 * Holds what the weighing controller shares about the scale: the monitor, the basket and a cached
 * copy of the latest scale state.
 */
using System;
using SelfCheckout.SecurityScale.UniversalController;
using SelfCheckout.SecurityScale.UniversalController.Entities;
using SelfCheckout.Tools;
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.UniversalController
{
    public class WeighingContext
    {
        public WeighingContext(ScaleMonitor monitor)
        {
            Scales = new WeighingContext.ScalesState(monitor);
            Monitor = monitor;
        }

        public WeighingContext.ScalesState Scales { get; }

        public ScaleMonitor Monitor { get; }

        public ISecurityScaleBasket Basket { get; set; }


        public class ScalesState
        {
            public ThreadSafeValueAccessor<ScaleStateChangedEvent> LastScaleStateEvent { get; } = new ThreadSafeValueAccessor<ScaleStateChangedEvent>((ScaleStateChangedEvent)null);

            public ScalesState([NotNull] ScaleMonitor monitor)
            {
                // The monitor replays its latest event on subscription, so the value is filled
                // during construction and later replaced from the polling thread, which is why a
                // thread-safe accessor holds it.
                monitor.Subscribe(args =>
                {
                    LastScaleStateEvent.Value = args;
                });
            }
        }
    }
}
