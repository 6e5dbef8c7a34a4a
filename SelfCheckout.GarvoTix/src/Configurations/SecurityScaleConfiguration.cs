/*
 * Security scale device settings: the shared device service fields plus a 30000 maximum weight, a
 * 25000 warning level, and a tolerance and initial threshold of 30 each.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    internal sealed class SecurityScaleConfiguration : DeviceServiceConfiguration
    {
        public SecurityScaleConfiguration()
        {
            MaxWeight = 30000;
            MaxWeightWarning = 25000;
            GlobalTolerance = 30;
            InitialThreshold = 30;
        }

        public int MaxWeight { get; set; }

        public int MaxWeightWarning { get; set; }

        public int GlobalTolerance { get; set; }

        public int InitialThreshold { get; set; }

        /// <summary>
        /// Has no constructor default, so it stays 0 unless set.
        /// </summary>
        public int TimeoutToCheckForNonWeighted { get; set; }
    }
}
