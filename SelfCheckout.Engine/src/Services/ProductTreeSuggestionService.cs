/*
 * Turns customer-scale weight changes into product suggestions. While the checkout is in the
 * ReceiptIdle processing state, a large enough change in net weight puts one SuggestionRequest on
 * a queue, replacing anything still queued and cancelling the token of any request in flight. A
 * background thread takes requests from the queue and calls the REST service, repeating the call
 * while the response reports a detected hand. It then trims the predictions and, unless its token
 * was cancelled meanwhile, publishes them through GetSuggestions, the Subscribe stream and
 * SelfCheckoutEventsHandler. The scale callback and the worker share the queue, requestsWaiting,
 * cts and currentSuggestedProducts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Core.Multithreading;
using Core.Tools;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class ProductTreeSuggestionService : IProductTreeSuggestionService
    {
        /// <summary>
        /// Only ever replaced by a new list and never changed in place by this class.
        /// </summary>
        private List<SuggestedProduct> currentSuggestedProducts = new List<SuggestedProduct>();
        /// <summary>
        /// Weight that last triggered a request or reset; HasWeightChanged scales grams by 0.001
        /// against it, so it is in kilograms.
        /// </summary>
        private decimal currentWeight;
        /// <summary>
        /// Replaced for every new request; the worker captures its token when it takes a request,
        /// so cancelling this source marks that request's result as stale.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// Set to 1 when a request is queued, to 0 when the queue is cleared, and decremented when
        /// the worker takes a request, so a non-zero value tells the worker a newer request is
        /// waiting.
        /// </summary>
        private int requestsWaiting;

        private readonly BlockingQueue<SuggestionRequest> requests = new BlockingQueue<SuggestionRequest>();

        private readonly Subject<IList<SuggestedProduct>> suggestionStream = new Subject<IList<SuggestedProduct>>();

        private readonly IScoStateService scoStateService;
        private readonly IProductTreeSuggestionRestService productTreeSuggestionRestService;
        private readonly LorleRelRegisterStateProvider cashRegisterStateProvider;
        private readonly ProductTreeSuggestions productTreeSuggestionsConfig;



        public ProductTreeSuggestionService([NotNull] ICustomerScaleMonitor customerScaleMonitor,
            [NotNull] IScoStateService scoStateService,
            [NotNull] IProductTreeSuggestionRestService productTreeSuggestionRestService,
            LorleRelRegisterStateProvider cashRegisterStateProvider,
            ProductTreeSuggestions productTreeSuggestionsConfig)
        {
            this.scoStateService = scoStateService;
            this.productTreeSuggestionRestService = productTreeSuggestionRestService;
            this.cashRegisterStateProvider = cashRegisterStateProvider;

            if (customerScaleMonitor.IsMonitoringEnabled())
            {

                // Readings become null unless the state is ScoStateProcessing in ReceiptIdle;
                // DistinctUntilChanged drops repeats and the nulls are ignored, so reads outside
                // that state never reach OnWeightChange.
                customerScaleMonitor.AsObservable().CombineLatest(scoStateService.AsObservable(), (scaleRead, ssc) => ssc is ScoStateProcessing &&
                    ssc.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.ReceiptIdle ? scaleRead : null)
                    .DistinctUntilChanged()
                    .Subscribe(scaleRead =>
                    {
                        if (scaleRead != null)
                            OnWeightChange(scaleRead);
                    });
            }

            this.productTreeSuggestionsConfig = productTreeSuggestionsConfig;

            // Abandoning the queue on shutdown releases the worker blocked in Get, which then
            // leaves through the AbandonedBlockingQueueException catch.
            ThreadManager.Instance.CreateAndStartThread(ExecuteRequestLoop);

            ThreadManager.Instance.ShutdownEvent += () => { requests.Abandon(); };
        }

        public IList<SuggestedProduct> GetSuggestions()
        {
            return currentSuggestedProducts;
        }

        public IDisposable Subscribe(IObserver<IList<SuggestedProduct>> observer)
        {
            return suggestionStream.Subscribe(observer);
        }

        private void ExecuteRequestLoop()
        {
            try
            {
                while (ThreadManager.Instance.IsRunning)
                {
                    var request = requests.Get();
                    requestsWaiting--;
                    // Captured before the call, so a weight change during the call, which cancels
                    // cts, can be detected afterwards.
                    var token = cts.Token;
                    Log.Instance.LogDebug("Suggestions: Send request");
                    SuggestionResponse response = productTreeSuggestionRestService.RequestSuggestions(request);

                    int numberOfRetries = productTreeSuggestionsConfig.NumberOfRetriesWhenHandDetected;
                    // Example: with NumberOfRetriesWhenHandDetected 2 the service is called at
                    // most three times, pausing the configured milliseconds before each repeat.
                    while (response?.Warnings?.HandDetected == true && numberOfRetries > 0)
                    {
                        Log.Instance.LogDebug("Suggestions: Hand detected");

                        // A newer queued request or a cancellation ends the retries early, since
                        // this result will be superseded.
                        if (requestsWaiting != 0 || token.IsCancellationRequested)
                            break;

                        Log.Instance.LogDebug($"Suggestions: Wait {productTreeSuggestionsConfig.MillisecondsBetweenRetriesWhenHandDetected} ms");
                        // Waits on the wait handle of the source cts holds at this moment, so a
                        // cancellation ends the pause early.
                        cts?.Token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(productTreeSuggestionsConfig.MillisecondsBetweenRetriesWhenHandDetected));
                        Log.Instance.LogDebug($"Suggestions: Retry ({numberOfRetries} remaining)");
                        response = productTreeSuggestionRestService.RequestSuggestions(request);
                        numberOfRetries--;
                    }

                    if (response?.Warnings?.HandDetected == true)
                    {
                        Log.Instance.LogDebug("Suggestions: Hand detected");
                    }

                    List<SuggestedProduct> suggestions = new List<SuggestedProduct>();

                    if (response?.Predictions != null)
                    {
                        // Example: 8 predictions with NumberOfSuggestions 5 keep the first 5.
                        suggestions = response.Predictions.Take(productTreeSuggestionsConfig.NumberOfSuggestions).ToList();
                    }

                    // A stale result is dropped without publishing, and the loop goes back to wait
                    // for the next request.
                    if (token.IsCancellationRequested)
                        continue;

                    currentSuggestedProducts = suggestions;

                    suggestionStream.OnNext(suggestions);
                    // The response id becomes the suggestion set id that later product selection
                    // events are logged with.
                    SelfCheckoutEventsHandler.HandleEvent(new ProductTreeSuggestionsReceivedEvent(response?.Id));
                }
            }
            catch (AbandonedBlockingQueueException)
            {
                // Shutdown request
            }
            catch (ThreadAbortException)
            {
                // Shutdown request
            }
        }

        private void OnWeightChange([NotNull] ScaleRead scaleRead)
        {
            // Any read that is not a WeightRead resets everything, including the weight baseline.
            var item = scaleRead as WeightRead;
            if (item == null)
            {
                cts.Cancel();
                ClearSuggestions();
                requestsWaiting = 0;
                requests.Clear();
                currentWeight = 0;
                return;
            }

            if (!HasWeightChanged(item))
                return;

            if (scoStateService.CurrentState.Type != ScoStateType.ReceiptIdle)
                return;

            // Set before the positive-weight check, so a zero weight also becomes the new
            // baseline.
            currentWeight = item.NetWeight;
            if (item.NetWeight > 0)
            {
                if (string.IsNullOrEmpty(cashRegisterStateProvider.Identity?.CashRegisterNumber))
                {
                    // trying to make suggestions request without knowing cash register number - returned suggestion made no sense
                    return;
                }
                var suggestionRequest = new SuggestionRequest
                {
                    CashRegisterNumber = cashRegisterStateProvider.Identity?.CashRegisterNumber,
                    NumberOfPredictions = productTreeSuggestionsConfig.NumberOfSuggestions
                };
                // Order matters: the queue keeps only this latest request, the old token is
                // cancelled so the worker discards its result, and a fresh source is in place
                // before the new request is queued.
                requestsWaiting = 1;
                requests.Clear();
                cts.Cancel();
                cts = CancellationTokenSource.CreateLinkedTokenSource(CancellationToken.None);
                requests.Put(suggestionRequest);
            }
            else
            {
                // Zero or negative weight cancels pending work and clears the shown suggestions.
                cts.Cancel();
                ClearSuggestions();
                requestsWaiting = 0;
                requests.Clear();
            }
        }

        /// <summary>
        /// NotStableZero reads never count as a change. Example with
        /// MinWeightChangeToSendNewRequestInGrams 10: the threshold is 0.010, so a move from 0.250
        /// to 0.258 is ignored and one to 0.262 triggers a request.
        /// </summary>
        private bool HasWeightChanged(WeightRead weightRead)
        {
            if (weightRead.Status == WeightRead.WeighingStatus.NotStableZero)
            {
                return false;
            }

            int minWeightChange = productTreeSuggestionsConfig.MinWeightChangeToSendNewRequestInGrams;

            return Math.Abs(weightRead.NetWeight - currentWeight) >= (decimal)(minWeightChange * 0.001);
        }

        private void ClearSuggestions()
        {
            // Publishes an empty list and a cleared event; the event also resets the suggestion
            // set id used in the event log.
            currentSuggestedProducts = new List<SuggestedProduct>();
            suggestionStream.OnNext(new List<SuggestedProduct>());
            SelfCheckoutEventsHandler.HandleEvent(new ProductTreeSuggestionsClearedEvent());
        }
    }
}
