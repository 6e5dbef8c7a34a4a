/*
 * Holds weight-store requests until the checkout closes a transaction, and stops storing when a
 * new one opens. AddRequest queues requests under a lock. On a transaction-closed activation with
 * no run in progress, a background task works through a snapshot of the queue until it finishes or
 * a transaction-opened activation cancels the token. Requests it does not reach stay queued for
 * the next close.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.SecurityScale.Pelvitia
{
    internal class BetweenTransactionsWeightPersistingStrategy : IWeightPersistingStrategy
    {
        private readonly List<Request> requests = new List<Request>();
        /// <summary>
        /// Non-null only while a store run is in progress; the null check in the close branch
        /// prevents two overlapping runs.
        /// </summary>
        private CancellationTokenSource tcs;

        public BetweenTransactionsWeightPersistingStrategy(IObservable<ScoStateChange> scoStateService)
        {
            scoStateService.Subscribe(async change =>
            {
                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionClosedTrigger()
                                                 && tcs == null)
                {
                    // transaction closed
                    tcs = new CancellationTokenSource();

                    var task = Task.Run(() => InternalStore(tcs.Token));
                    using (tcs)
                    {
                        try
                        {
                            await task;
                        }
                        catch (OperationCanceledException)
                        {
                            // not interested, but deterministic disposal is cool
                        }
                    }

                    // Cleared after disposal so the next transaction close can start a new run,
                    // and so the open branch's ?. skips a disposed source.
                    tcs = null;
                }

                if (change is ScoStateActivation && change.TransitionTrigger.IsTransactionOpenedTrigger())
                {
                    // new transaction started, stop storing 
                    tcs?.Cancel();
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
            // Work runs on a snapshot taken under the lock, so AddRequest is not blocked while
            // stores run; requests added during a run wait for the next close.
            var processed = new List<Request>();
            List<Request> pending;
            lock (requests)
            {
                pending = new List<Request>(requests);
            }

            try
            {
                foreach (var request in pending)
                {
                    // Cancellation is checked only between requests, so a DoStore that has already
                    // started runs to completion.
                    ct.ThrowIfCancellationRequested();

                    try
                    {
                        request.DoStore();
                    }
                    catch (Exception)
                    {
                        /* eat */
                    }

                    // A DoStore that threw still counts as processed, so its request is dropped
                    // from the queue and its callback still runs.
                    processed.Add(request);
                }
            }
            finally
            {
                // Runs on normal completion and on cancellation alike: each processed request gets
                // AfterStoredOrAbandoned and leaves the queue, while unprocessed ones remain.
                processed.ForEach(tr =>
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
