/*
 * Groups the security scale and light pole device settings. The constructor creates both, so
 * nested defaults such as the scale weight limits are in place.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    internal sealed class SCOaaDServiceConfiguration
    {
        public SCOaaDServiceConfiguration()
        {
            this.SecurityScale = new SecurityScaleConfiguration();
            this.LightPole = new LightPoleConfiguration();
        }

        public SecurityScaleConfiguration SecurityScale { get; set; }

        public LightPoleConfiguration LightPole { get; set; }
    }
}
