using System;
using System.Reactive.Linq;
using Core.Types;

namespace SelfCheckout.CashRegister
{
    public static class LorleRelRegisterServiceExtensions
    {
        /// <summary>
        /// The service's own change stream (the service is an observable of several kinds): it emits the service on each change.
        /// </summary>
        [NotNull]
        public static IObservable<LorleRelRegisterService> AsObservable([NotNull] this LorleRelRegisterService service)
        {
            return ((IObservable<LorleRelRegisterService>)service).AsObservable();
        }
    }
}
