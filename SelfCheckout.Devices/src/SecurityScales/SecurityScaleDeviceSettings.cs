/*
 * Immutable set of scale limits (maximum weight, warning weight, global tolerance and initial
 * threshold), given once through the constructor and read-only afterwards.
 */
namespace SelfCheckout.Devices.SecurityScales
{
    public class SecurityScaleDeviceSettings
    {
        public int MaxWeight { get; }
        public int MaxWeightWarning { get; }
        public int GlobalTolerance { get; }
        public int InitialThreshold { get; }

        /// <summary>
        /// Copies the four values without checking them; nothing here enforces, for example, that
        /// maxWeightWarning is below maxWeight.
        /// </summary>
        public SecurityScaleDeviceSettings(
            int maxWeight,
            int maxWeightWarning,
            int globalTolerance,
            int initialThreshold
        )
        {
            this.MaxWeight = maxWeight;
            this.MaxWeightWarning = maxWeightWarning;
            this.GlobalTolerance = globalTolerance;
            this.InitialThreshold = initialThreshold;
        }
    }
}
