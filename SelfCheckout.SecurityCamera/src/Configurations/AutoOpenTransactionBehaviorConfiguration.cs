/*
 * Settings for opening a transaction automatically; a new instance starts with a timeout of 3000
 * and the behavior disabled.
 */
namespace SelfCheckout.SecurityCamera.Configurations
{
    internal sealed class AutoOpenTransactionBehaviorConfiguration
    {
        public AutoOpenTransactionBehaviorConfiguration()
        {
            OpenTransactionTimeout = 3000;
            Enabled = false;
        }

        public int OpenTransactionTimeout { get; set; }

        public bool Enabled { get; set; }
    }
}
