/*
 * Groups the three behavior settings: opening a transaction automatically, and the out-of-sight
 * warnings during payment and while the receipt has positions. The constructor creates each one
 * with its own defaults, so none is null unless a setter assigns null.
 */
namespace SelfCheckout.SecurityCamera.Configurations
{
    internal sealed class SecurityCameraBehaviorsConfiguration
    {
        public SecurityCameraBehaviorsConfiguration()
        {
            AutoOpenTransactionBehavior = new AutoOpenTransactionBehaviorConfiguration();
            CustomerOutOfSightWhilePayment = new BehaviorConfiguration();
            CustomerOutOfSightWhileReceiptNotEmpty = new BehaviorConfiguration();
        }

        public AutoOpenTransactionBehaviorConfiguration AutoOpenTransactionBehavior { get; set; }

        public BehaviorConfiguration CustomerOutOfSightWhilePayment { get; set; }

        public BehaviorConfiguration CustomerOutOfSightWhileReceiptNotEmpty { get; set; }
    }
}
