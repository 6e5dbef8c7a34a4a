/*
 * Container for security-scale behavior settings. Its constructor creates the check-item section,
 * so that section's defaults, such as the 1000 idle floor, apply.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    internal sealed class SecurityScaleBehaviorsConfiguration
    {
        public SecurityScaleBehaviorsConfiguration()
        {
            this.CheckItem = new CheckItemBehaviorConfiguration();
        }

        public CheckItemBehaviorConfiguration CheckItem { get; set; }
    }
}
