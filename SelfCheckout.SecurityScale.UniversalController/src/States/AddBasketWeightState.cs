/*
 * Checks that the weight change on the scale matches an item being added to the basket. While the
 * state is active, the base class feeds each error-free monitor reading into
 * LastWeightChangedEventArgs; AddWeight stores the request, and CheckItem compares the gap between
 * that reading and Basket.Weight with the item's expected weight, using either the weight in the
 * request or the weight management service. The outcome goes into one result object that is
 * updated in place, so every call returns the same instance.
 */
using System;
using SelfCheckout.SecurityScale.Interfaces.Helpers;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
    public class AddBasketWeightState : WeighingControllerState
    {
        private readonly AddBasketWeightBehaviorConfiguration configuration;
        /// <summary>
        /// Consulted only when the request carries no positive weight.
        /// </summary>
        private readonly Interfaces.IWeightManagementService weightManagementService;

        /// <summary>
        /// Shared by the three property accessors below, so each read or write from the monitor
        /// subscriptions or from AddWeight happens under one lock.
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// Null until the first reading or NoError notification after Activate; CheckItem reads
        /// CurrentWeight from it without a null check, so AddWeight needs one of those to have
        /// arrived first.
        /// </summary>
        private WeightChangedEventArgs lastWeightChangedEventArgs;

        /// <summary>
        /// Set by AddWeight and cleared on deactivation.
        /// </summary>
        private AddBasketWeightRequest pendingRequest;

        /// <summary>
        /// Starts as WeightLess with zero delta and is mutated by every CheckItem call, not
        /// replaced.
        /// </summary>
        private readonly AddBasketWeightResult result = new AddBasketWeightResult
        {
            Status = AddBasketWeightResult.AddBasketWeightStatus.WeightLess,
            DeltaWeight = 0
        };

        private bool unknownWeightAccepted;

        public AddBasketWeightState(AddBasketWeightBehaviorConfiguration configuration, Interfaces.IWeightManagementService weightManagementService)
        {
            this.configuration = configuration;
            this.weightManagementService = weightManagementService;
        }

        public override AddBasketWeightResult AddWeight(AddBasketWeightRequest request)
        {
            // CheckItem reads the request back through PendingRequest, so it has to be stored
            // before the check runs.
            PendingRequest = request;

            CheckItem();

            return result;
        }

        public override void ConfirmScalesWeight()
        {
        }

        protected override void OnActivate()
        {
        }

        protected override void OnDeactivate()
        {
            // Drops the request so a later activation does not see it.
            PendingRequest = null;
        }

        protected override void HandleWeightChange(WeightChangedEventArgs args)
        {
            // Only caches the reading; nothing is judged until AddWeight is called.
            LastWeightChangedEventArgs = args;
        }

        protected override void HandleScaleError(ScaleErrorEventArgs args)
        {
            // Scales communication has been restored.
            if (args.Error == global::CashRegister.Base.Interfaces.ScaleErrorCode.NoError)
            {
                // When the error code changes back to NoError, or on the first NoError event, the
                // cached reading becomes 0 until a weight event replaces it.
                LastWeightChangedEventArgs = new WeightChangedEventArgs(0);
            }
        }

        private void CheckItem()
        {
            // Absolute gap between scale and basket: basket 1500 and reading 1820 give 320, and so
            // does reading 1180.
            var weightDif = Math.Abs(LastWeightChangedEventArgs.CurrentWeight - Basket.Weight);

            var requestWeight = PendingRequest.AddRequest.Weight;

            // A positive request weight is checked directly against the gap; zero or negative
            // defers to the weight management service.
            if (requestWeight > 0)
            {
                // Tolerance is the configured distance, 10 by default, applied by WeighingHelpers.
                if (WeighingHelpers.IsWeighingForFixedToleranceAcceptable(requestWeight,
                    weightDif,
                    configuration.WeighingEqualityAcceptableDistance))
                {
                    result.Status = AddBasketWeightResult.AddBasketWeightStatus.Success;
                }
                else if (weightDif > requestWeight)
                {
                    // Rejected and the gap is larger than expected: expected 300 with a gap of 500
                    // gives WeightGreater, while a rejected gap of 100 falls through to
                    // WeightLess.
                    result.Status = AddBasketWeightResult.AddBasketWeightStatus.WeightGreater;
                }
                else
                {
                    result.Status = AddBasketWeightResult.AddBasketWeightStatus.WeightLess;
                }

                // In this branch the reported most frequent weight is simply the request's weight.
                result.MostFrequentWeight = requestWeight;
            }
            else
            {
                // The service judges the gap against the item in the add request and supplies a
                // most frequent weight.
                var isWeightAcceptableResult = weightManagementService.IsWeightAcceptable(PendingRequest.AddRequest, weightDif);

                if (isWeightAcceptableResult.IsAcceptable)
                {
                    result.Status = AddBasketWeightResult.AddBasketWeightStatus.Success;
                }
                else
                {
                    result.Status = AddBasketWeightResult.AddBasketWeightStatus.WeightUnknown;

                    if (UnknownWeightAccepted)
                    {
                        result.Status = AddBasketWeightResult.AddBasketWeightStatus.Success;
                    }

                    // The service's most frequent weight is treated as a per-unit value in DB
                    // storage form: it is converted to Decimal3, multiplied by the requested
                    // quantity and converted back, so a quantity of 3 triples it.
                    result.MostFrequentWeight = (int)((Core.Types.Decimal3)((decimal)Core.Types.Decimal3.FromDBStorageType(
                                                               isWeightAcceptableResult.MostFrequentWeight) *
                                                           (decimal)PendingRequest.AddRequest.Quantity))
                        .ToDBStorageType();
                }
            }

            // Set on every call, whichever branch ran.
            result.DeltaWeight = weightDif;
        }

        private WeightChangedEventArgs LastWeightChangedEventArgs
        {
            get
            {
                lock (syncObject)
                {
                    return lastWeightChangedEventArgs;
                }
            }
            set
            {
                lock (syncObject)
                {
                    lastWeightChangedEventArgs = value;
                }
            }
        }

        private AddBasketWeightRequest PendingRequest
        {
            get
            {
                lock (syncObject)
                {
                    return pendingRequest;
                }
            }
            set
            {
                lock (syncObject)
                {
                    pendingRequest = value;
                }
            }
        }

        private bool UnknownWeightAccepted
        {
            get
            {
                lock (syncObject)
                {
                    return unknownWeightAccepted;
                }
            }
            set
            {
                lock (syncObject)
                {
                    unknownWeightAccepted = value;
                }
            }
        }
    }
}
