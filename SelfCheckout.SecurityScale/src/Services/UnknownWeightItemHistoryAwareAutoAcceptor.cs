/*
 * Decides whether a weighing that matches no stored weight may still be accepted without an
 * attendant, based on the item's weight history. The history is expanded into one entry per
 * occurrence, each scaled to the current quantity. With too few samples the weighing is accepted
 * outright. Otherwise the median is checked first with ToleranceVerifier and then against a fixed
 * range around it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Types;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;
using SelfCheckout.SecurityScale.Contracts.Entities;
using SelfCheckout.SecurityScale.Helpers;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.Services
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
            var weighings = BuildWeighingsVector(context.Item, context.AddRequest.Quantity).ToList();

            // The count includes repeats from FrequencyCounter, so one stored weight seen five
            // times gives five samples. Below the configured count the model is not mature, and
            // the weighing is accepted.
            if (weighings.Count() < config.NumberOfWeighingsToNameWeightModelMature) return true;

            var centralWeight = CalculateMedian(weighings);

            if (ToleranceVerifier.CanAcceptUnknownWeighing(
                    context.UnknownWeighing, 
                    centralWeight,
                    context.Item,
                    context.AddRequest,
                    context.Settings.GlobalTolerance)) return true;

            if (IsUnknownWeightInNeighbourhoodOfCentralWeight(context.UnknownWeighing, centralWeight)) return true;

            return false;
        }

        private IEnumerable<decimal> BuildWeighingsVector(SecurityScaleItem item, Decimal3 quantity)
        {
            // Each stored weight is rescaled from its own quantity to the requested one and
            // repeated FrequencyCounter times. For example, a weight stored for quantity 2 with
            // frequency 3, asked for at quantity 4, yields its doubled value three times.
            return item.Weights
                .Select(w => new
                {
                    Weighing = ((Decimal3)(Decimal3.FromDBStorageType(w.Value) / w.Quantity * quantity)).ToDBStorageType(),
                    Frequency = w.FrequencyCounter
                })
                .SelectMany(a => Enumerable.Repeat((decimal)a.Weighing, a.Frequency));
        }

        private bool IsUnknownWeightInNeighbourhoodOfCentralWeight(int unknownWeight, decimal averageWeight)
        {
            // The range is inclusive: with a central weight of 500 and WeightTolerance 20,
            // weighings from 480 to 520 pass.
            return unknownWeight >= averageWeight - config.WeightTolerance && unknownWeight <= averageWeight + config.WeightTolerance;
        }

        private int CalculateMedian(IEnumerable<decimal> data)
        {
            var sortedData = data.OrderBy(d => d).ToArray();
            var mid = sortedData.Length / 2;
            // Sorted [10, 20, 30, 40] gives mid 2 and (20 + 30) / 2 = 25, while [10, 20, 30] gives
            // 20. The int cast truncates, so 25.5 becomes 25.
            var res = sortedData.Length % 2 == 0 ? (sortedData.ElementAt(mid - 1) + sortedData.ElementAt(mid)) / 2 : sortedData.ElementAt(mid); // Even or Odd
            return (int)res;
        }
    }
}
