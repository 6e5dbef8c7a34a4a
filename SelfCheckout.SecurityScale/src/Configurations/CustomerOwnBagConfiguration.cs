/*
 * Holds the switch and the maximum bag weight for bags the customer brings, as plain settable
 * values.
 */
namespace SelfCheckout.SecurityScale.Configurations
{
    internal sealed class CustomerOwnBagConfiguration
    {
        public bool Enabled
        {
            get; set;
        }

        public int MaxBagWeight
        {
            get; set;
        }
    }
}
