/*
 * Holds the port number for a network listener as a settable configuration value.
 */
namespace SelfCheckout.Engine.Configuration
{
    public class ListenerConfiguration
    {
        public int Port { get; set; }
    }
}
