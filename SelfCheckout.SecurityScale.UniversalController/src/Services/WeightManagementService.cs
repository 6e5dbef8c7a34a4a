using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.UniversalController.Contracts;

namespace SelfCheckout.SecurityScale.UniversalController.Services
{
    #region Class - WeightManagementService

    /// <summary>Service for managing the scale weights</summary>
    internal partial class WeightManagementService : IWeightManagementService, IObservable<SecurityScaleItem>
    {
        #region Constants, Fields, Properties

        /// <inheritdoc />
        public bool AllowsDataManipulation => false;

        /// <summary>Timeout for the IsWeightAcceptable</summary>
        private const int IsWeightAcceptableResponseTimeoutInMilliseconds = 3000;

        /// <summary>The taskExecutor </summary>
        private readonly ITaskExecutor taskExecutor;

        private readonly IWeightManagementRestService weightManagementRestService;

        /// <summary>Subject for feeing security scale items to observers that are interested in all or a subset of security scale items</summary>
        private readonly Subject<SecurityScaleItem> getWeightsObservers = new Subject<SecurityScaleItem>();

        private readonly List<Tuple<string,int,DateTime, TaskCompletionSource<IsWeightAcceptableResult>>> pendingRequests = new List<Tuple<string, int, DateTime, TaskCompletionSource<IsWeightAcceptableResult>>>();

        /// <summary>For diagnostic purposes only</summary>
        private readonly ILog logger = LogManager.GetLogger(typeof(WeightManagementService));

        private class SecurityScaleItemKey
        {
            public string ItemCode { get; }

            public SecurityScaleItemKey(string itemCode)
            {
                ItemCode = itemCode;
            }

            public override bool Equals(object obj)
            {
                var key = obj as SecurityScaleItemKey;

                if (key == null)
                {
                    return false;
                }

                // Note: c# compares null values to be equal.
                if (string.IsNullOrEmpty(ItemCode))
                {
                    return string.IsNullOrEmpty(key.ItemCode);
                }

                return ItemCode.Equals(key.ItemCode);
            }

            public override int GetHashCode()
            {
                return ItemCode.GetHashCode();
            }
        }

        #endregion // Constants, Fields, Properties

        #region Construction

        public WeightManagementService(ITaskExecutor taskExecutor, IWeightManagementRestService weightManagementRestService)
        {
            
            this.taskExecutor = taskExecutor;

            this.weightManagementRestService = weightManagementRestService;

        }


        #endregion // Construction

        #region ISecurityScaleManagerClient

        public IsWeightAcceptableResult IsWeightAcceptable(SignalItemAddRequest addRequest, int weight)
        {
            // housekeeping
            pendingRequests.Where(t => t.Item4.Task.IsFaulted || t.Item4.Task.IsCanceled || t.Item4.Task.IsCompleted && (DateTime.Now - t.Item3).TotalMinutes > 1).ToList().ForEach(t =>
            {
                pendingRequests.Remove(t);
            });

            // is there an existing request for this, if so we should wait for that request to finish and get the result.
            var pendingRequest = pendingRequests.FirstOrDefault(t => t.Item1 == addRequest.ArticlePlu && t.Item2 == weight);

            if (pendingRequest == null)
            {
                // nope, create a new request. We won't wait for it to finish, but the critical part is that we run the http async temporarily from the main thread so the wcf call doesn't time out.
                // and we consolidqate all pending requests so we can efficiaently read the amount of updates while we pend on the result

                var tcs = new TaskCompletionSource<IsWeightAcceptableResult>();

                pendingRequest = new Tuple<string, int, DateTime, TaskCompletionSource<IsWeightAcceptableResult>>(addRequest.ArticlePlu, weight, DateTime.Now, tcs);

                pendingRequests.Add(pendingRequest);

                taskExecutor.ExecuteAsync(() =>
                {
                    try
                    {
                        var articlePlu = addRequest.ArticlePlu;

                        int weightPerItem;

                        if (!addRequest.IsWeighingItemWithEmbeddedWeight(out weightPerItem))
                        {
                            weightPerItem = weight / (int)(decimal)addRequest.Quantity;
                        }
                        else
                        {
                            articlePlu = addRequest.ArticleFullPlu;
                            weightPerItem = weight;
                        }

                        var r = weightManagementRestService.IsWeightAcceptable(articlePlu, weightPerItem);
                        tcs.TrySetResult(r);
                    }
                    catch (Exception ex)
                    {
                        // we could just say yes since we always end up in the "timeout" scenario, but if there is a exception this is probably a more valid response, and lets us know things are not working for example.
                        tcs.TrySetResult(new IsWeightAcceptableResult(false, 0));
                    }
                });

                pendingRequests.ForEach(t =>
                {
                    logger.Debug($"Request: <{t.Item1}><{t.Item2}><{t.Item3}><{t.Item4.Task.Status}>");
                });

            }

            // we wait for the result, but we will wait a maximum amount of time. see IsWeightAcceptableResponseTimeoutInMilliseconds
            var isWeightAcceptableQueue = new BlockingQueue<IsWeightAcceptableResult>();

            var subscription = pendingRequest.Item4.Task.ToObservable().Amb(Observable.Timer(TimeSpan.FromMilliseconds(IsWeightAcceptableResponseTimeoutInMilliseconds)).Select(a => new IsWeightAcceptableResult(false, 0))).Subscribe(a => { isWeightAcceptableQueue.Put(a); });

            var result = isWeightAcceptableQueue.Get();

            subscription.Dispose();

            return result;

        }

        /// <inheritdoc />
        public void SignalWeightAccepted(SignalItemAddRequest addRequest, int weight)
        {
            // here we lose weighing & non-weighing information

            int availableWeight;
            if (addRequest.IsWeighingItem(out availableWeight))
            {
                // system admin contract is not reporting weighing items....
                return;
            }

            if (addRequest.IsNonWeighedItem)
            {
                // we don't calibrate non-weighed items
                return;
            }

            if (weight == 0)
            {
                // we are receiving this when tare-ing the scale
                return;
            }

            taskExecutor.ExecuteAsync(() =>
            {
                try
                {
                    var articlePlu = addRequest.ArticlePlu;

                    var weightPerItem = weight / (int)(decimal)addRequest.Quantity;

                    var quantity = addRequest.Quantity;

                    int bulkWeightToCalibrate;

                    if (addRequest.IsWeighingItemWithEmbeddedWeight(out bulkWeightToCalibrate))
                    {
                        articlePlu = addRequest.ArticleFullPlu;

                        weightPerItem = weight;

                        quantity = Decimal3.One;
                    }

                    weightManagementRestService.SignalWeightAccepted(articlePlu, weightPerItem, (long)(decimal)quantity);
                }
                catch (Exception ex)
                {
                    // nothing
                }

            });
        }

        #endregion // ISecurityScaleManagerClient

        #region UniversalController

        /// <summary>Request the latest known set of security scale item weights (SecurityScaleItemWeight) for the specified item.</summary>
        /// <param name="itemCode">The item code of the item for which we want the security scale values.</param>
        public void RequestWeights(string itemCode)
        {
            var securityScaleItem = this.GetSecurityScaleItem(new SecurityScaleItemKey(itemCode));

            // Inform the observers that the weights are available.
            this.getWeightsObservers.OnNext(securityScaleItem);
        }

        #endregion // UniversalController
        
        #region IObservable<out T>

        /// <inheritdoc />
        public IDisposable Subscribe(IObserver<SecurityScaleItem> observer)
        {
            return this.getWeightsObservers.Subscribe(observer);
        }

        #endregion // IObservable<out T>
        
        #region Helper methods

        /// <summary>Get all SecurityScaleItemWeights for a given item code (itemCode)</summary>
        /// <param name="key">key (itemCode) for which we want the ScaleItem</param>
        /// <returns>SecurityScaleItem for the given item code</returns>
        private SecurityScaleItem GetSecurityScaleItem(SecurityScaleItemKey key)
        {
            var securityScaleItem = new SecurityScaleItem()
            {
                ItemCode = key.ItemCode,
                ItemClassification = SecurityScaleItemClassification.Regular,
                Weights = new List<SecurityScaleItemWeight>()
            };

            return securityScaleItem;
        }

        #endregion // Helper methods
    }

    #endregion // Class - WeightManagementService
}
