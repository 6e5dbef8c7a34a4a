/*
 * Holds the Shekel scale driver's tunable values with their defaults, such as three attempts, a
 * warning limit of 25000 below a maximum of 30000, and a conversion ratio of 1 that leaves
 * reported weights unchanged.
 */
namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    public class ShekelSecureScaleSettings
    {
        public bool StabilizationFilterEnabled { get; set; }

        public int MaxAttemptsCount { get; set; } = 3;

        public int WeightStabilizationInterval { get; set; } = 300;

        public bool RebootBeforeSoftZero { get; set; }

        /// <summary>
        /// Factor applied to the weight the scale reports.
        /// </summary>
        public decimal ConversionRatio { get; set; } = 1;

        public int MaxWeightWarning { get; set; } = 25000;

        public int MaxWeight { get; set; } = 30000;
    }
}
