using SelfCheckout.Engine.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelfCheckout.GarvoTix.Services
{
    internal class BetweenTransactionsWeightPersistingStrategy : IWeightPersistingStrategy
    {
        private readonly List<Request> requests = new List<Request>();

        private CancellationTokenSource tcs;

        public BetweenTransactionsWeightPersistingStrategy(IObservable<ScoStateChange> scoStateService)
        {
            scoStateService.Subscribe(async (ScoStateChange change) =>
            {
                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionClosedTrigger() && tcs == null)
                {
                    tcs = new CancellationTokenSource();
                    var t = Task.Run(() => InternalStore(tcs.Token));
                    try
                    {
                        using (tcs)
                        {
                            await t;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        /* continue */
                    }

                    tcs = null;
                }

                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionOpenedTrigger())
                {
                    tcs?.Cancel();
                }
            });
        }

        public void AddRequest(Request request)
        {
            requests.Add(request);
        }

        private void InternalStore(CancellationToken ct)
        {
            var error = new List<Request>();
            try
            {
                foreach (var request in requests)
                {
                    ct.ThrowIfCancellationRequested();
                    try
                    {
                        request.DoStore();
                    }
                    catch (Exception)
                    {
                        error.Add(request);
                    }
                }
            }
            finally
            {
                error.ForEach(tr =>
                {
                    tr.AfterStoredOrAbandoned();
                    requests.Remove(tr);
                });
            }
        }
    }
}
