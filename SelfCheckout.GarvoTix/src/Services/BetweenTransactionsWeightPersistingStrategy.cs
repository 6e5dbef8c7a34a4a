/*
 * Defers queued weight store requests until a transaction closes and runs them on a background
 * task until the next transaction opens. AddRequest and the worker share the request list under a
 * lock. Each run works on a snapshot; finished or failed requests are completed and removed, while
 * requests not yet reached stay queued for the next close.
 */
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

        private CancellationTokenSource storeCancellation;

        public BetweenTransactionsWeightPersistingStrategy(IObservable<ScoStateChange> scoStateService)
        {
            scoStateService.Subscribe(async (ScoStateChange change) =>
            {
                // The null check stops a second close activation from starting a parallel run
                // while one is still in progress.
                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionClosedTrigger() && storeCancellation == null)
                {
                    storeCancellation = new CancellationTokenSource();
                    var t = Task.Run(() => InternalStore(storeCancellation.Token));
                    try
                    {
                        using (storeCancellation)
                        {
                            await t;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        /* continue */
                    }

                    storeCancellation = null;
                }

                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionOpenedTrigger())
                {
                    storeCancellation?.Cancel();
                }
            });
        }

        public void AddRequest(Request request)
        {
            lock (requests)
            {
                requests.Add(request);
            }
        }

        private void InternalStore(CancellationToken ct)
        {
            var error = new List<Request>();
            var done = new List<Request>();
            List<Request> pending;
            lock (requests)
            {
                pending = new List<Request>(requests);
            }
            try
            {
                foreach (var request in pending)
                {
                    // Checked before each request, so a store already running completes; only
                    // requests not yet started are skipped and stay in the list.
                    ct.ThrowIfCancellationRequested();
                    try
                    {
                        request.DoStore();
                        done.Add(request);
                    }
                    catch (Exception)
                    {
                        error.Add(request);
                    }
                }
            }
            finally
            {
                // Failed requests are completed and removed too, so a store that threw is not
                // tried again.
                done.AddRange(error);
                done.ForEach(tr =>
                {
                    tr.AfterStoredOrAbandoned();
                    lock (requests)
                    {
                        requests.Remove(tr);
                    }
                });
            }
        }
    }
}
