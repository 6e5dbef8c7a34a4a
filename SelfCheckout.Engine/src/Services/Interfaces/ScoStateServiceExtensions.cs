/*
 * The state service observes as several kinds; AsObservable gives its state-change stream, on
 * which Rx operators can be chained.
 */
using System;
using System.Reactive.Linq;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public static class ScoStateServiceExtensions
    {
        public static IObservable<ScoStateChange> AsObservable(this IScoStateService scoStateService)
        {
            return ((IObservable<ScoStateChange>)scoStateService).AsObservable();
        }
    }
}
