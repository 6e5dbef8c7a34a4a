/*
 * Light pole device settings: the shared device service fields plus a device name.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    internal sealed class LightPoleConfiguration : DeviceServiceConfiguration
    {
        public string DeviceName { get; set; }
    }
}
