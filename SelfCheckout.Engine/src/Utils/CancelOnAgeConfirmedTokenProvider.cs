/*
 * Supplies a cancellation token that is cancelled once the register's state stream reports
 * IsAnAdult as true; false or null leave the token uncancelled.
 */
using System;
using System.Threading;
using Core.Types;
using SelfCheckout.CashRegister;

namespace SelfCheckout.Engine.Utils
{
    internal class CancelOnAgeConfirmedTokenProvider : IDisposable
    {
        private readonly CancellationTokenSource tokenSource;
        private readonly IDisposable subscriptionDisposer;

        public CancelOnAgeConfirmedTokenProvider([NotNull] LorleRelRegisterService cashRegisterService)
        {
            tokenSource = new CancellationTokenSource();
            // Every emitted state is checked; a repeated true emission calls Cancel again, which
            // has no further effect.
            subscriptionDisposer = cashRegisterService.AsObservable().Subscribe(OnStateChange);
        }
        
        public CancellationToken Token => tokenSource.Token;

        private void OnStateChange(LorleRelRegisterService service)
        {
            if (service.IsAnAdult.HasValue)
            {
                if (service.IsAnAdult.Value)
                {
                    tokenSource.Cancel();
                }
            }
        }

        public void Dispose()
        {
            // Unsubscribing before disposing the source stops OnStateChange from calling Cancel on
            // a disposed source, which would throw ObjectDisposedException.
            subscriptionDisposer?.Dispose();
            tokenSource.Dispose();
        }
    }
}
