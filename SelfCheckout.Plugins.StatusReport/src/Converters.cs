/*
 * Maps a scale state snapshot into the report's scale DTO. Weights pass through a Decimal3
 * conversion to nullable longs, enum values become their names, and absent values stay null.
 */
using Core.Types;
using SelfCheckout.Plugins.StatusReport.Entities;

namespace SelfCheckout.Plugins.StatusReport
{
    internal class Converters
    {
        public static Entities.StatusReport.CustomerScaleDto Convert([NotNull] CustomerScaleStatusProvider.CustomerScaleState customerScaleState)
        {
            // A missing weight gives a null field, not zero, so an overload state, which sets only
            // Error, reports both weights and the status as null.
            return new Entities.StatusReport.CustomerScaleDto
            {
                NetWeight = customerScaleState.NetWeight.HasValue ? ((Decimal3)customerScaleState.NetWeight.Value).ToDBStorageType() : (long?) null,
                TareWeight = customerScaleState.TareWeight.HasValue ? ((Decimal3)customerScaleState.TareWeight.Value).ToDBStorageType() : (long?) null,
                WeighingStatus = customerScaleState.WeighingStatus?.ToString(),
                Error = customerScaleState.Error?.ToString()
            };
        }
    }
}
