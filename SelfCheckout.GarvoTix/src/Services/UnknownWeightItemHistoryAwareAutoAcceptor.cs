/*
 * Decides whether a weighing that matches no known weight may be accepted without an attendant,
 * using the item's recorded weights. Stored weights are rescaled to the requested quantity and
 * repeated by their frequency counters. While that list is shorter than the configured maturity
 * count, every weighing is accepted. Once it is long enough, its median becomes the reference: the
 * weighing passes if ToleranceVerifier accepts it against the median, or if it lies within the
 * fixed WeightTolerance band around the median.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.GarvoTix.Configurations;
using SelfCheckout.GarvoTix.Entities;
using SelfCheckout.GarvoTix.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.GarvoTix.Services
{
    internal class UnknownWeightItemHistoryAwareAutoAcceptor : IUnknownWeighingUnmannedAcceptor
    {
        private readonly UnknownWeightItemHistoryAwareAutoAcceptorConfiguration config;
        public UnknownWeightItemHistoryAwareAutoAcceptor(UnknownWeightItemHistoryAwareAutoAcceptorConfiguration config)
        {
            this.config = config;
        }

        public bool CanAcceptUnknownWeighing(UnknownWeighingContext context)
        {
            List<decimal> weighings = BuildWeighingsVector(context.Item, context.AddRequest.Quantity).ToList();

            // Too little history gives no reference, so acceptance here is unconditional; with a
            // maturity count of 0 this branch is never taken.
            if (weighings.Count() < config.NumberOfWeighingsToNameWeightModelMature)
            {
                return true;
            }

            int weighing = CalculateMedian(weighings);

            if (ToleranceVerifier.CanAcceptUnknownWeighing(context.UnknownWeighing,
                weighing,
                context.Item, context.AddRequest, context.Settings.GlobalTolerance))
            {
                return true;
            }

            if (IsUnknownWeightInNeighbourhoodOfCentralWeight(context.UnknownWeighing, weighing))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Each record was measured for w.Quantity units, so its value is divided by that quantity
        /// and multiplied by the requested one. For example, a record converting to 0.300 for 2
        /// units, requested for 3 units, gives 0.450; this is converted back to storage form and
        /// repeated FrequencyCounter times.
        /// </summary>
        private IEnumerable<decimal> BuildWeighingsVector(SecurityScaleItem item, Decimal3 quantity)
        {
            return item.Weights.Select(w =>
            {
                return new
                {
                    Weighing = ((Decimal3)((decimal)Decimal3.FromDBStorageType(w.Value) / (decimal)w.Quantity * (decimal)quantity)).ToDBStorageType(),
                    Frequency = w.FrequencyCounter
                };
            }).SelectMany(a => Enumerable.Repeat((decimal)a.Weighing, a.Frequency));
        }


        private bool IsUnknownWeightInNeighbourhoodOfCentralWeight(int unknownWeight, decimal averageWeight)
        {
            return unknownWeight >= averageWeight - config.WeightTolerance &&
                   unknownWeight <= averageWeight + config.WeightTolerance;
        }

        private int CalculateMedian(IEnumerable<decimal> data)
        {
            decimal[] sortedData = data.OrderBy(d => d).ToArray();
            int mid = sortedData.Length / 2;
            // An odd count takes the middle element and an even count averages the two middle
            // ones: {10, 20, 30} gives 20, and {10, 20, 30, 45} gives 27.5.
            decimal median = sortedData.Length % 2 != 0
                ? sortedData.ElementAt(mid)
                : (sortedData.ElementAt(mid - 1) + sortedData.ElementAt(mid)) / (decimal)2;

            // The cast drops the fraction, so 27.5 becomes 27.
            return (int) median;
        }
    }
}
