/*
 * Process-wide configuration root reached through Instance. The private constructor stops outside
 * code from creating copies and starts both sections with fresh defaults.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    using Core.Types;

    internal class GarvoTixConfiguration
    {
        private GarvoTixConfiguration()
        {
            this.SCOaaD = new SCOaaDServiceConfiguration();
            this.Behaviors = new SecurityScaleBehaviorsConfiguration();
        }

        public static GarvoTixConfiguration Instance => Singleton<GarvoTixConfiguration>.Instance;

        public SCOaaDServiceConfiguration SCOaaD { get; set; }

        public SecurityScaleBehaviorsConfiguration Behaviors { get; set; }
    }
}
