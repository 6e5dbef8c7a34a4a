namespace SelfCheckout.GarvoTix.Configurations
{
    /// <summary>
    /// Base settings shared by device service configurations: an enable flag, REST endpoint,
    /// connection tries and response timeout.
    /// </summary>
    internal abstract class DeviceServiceConfiguration
    {
        public bool Enabled { get; set; }

        public string RestServiceUrl { get; set; }

        public int RestServiceConnectionTries { get; set; }
        
        public int TimeoutToCheckForResponse { get; set; }
    }
}
