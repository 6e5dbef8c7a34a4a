using Core.Configuration;
using Core.Types;
using log4net.Config;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for the scale service (embedded/integrated scale).</summary>
    internal class UniversalWeighingControllerConfiguration
    {
        /// <summary>Gets the singleton instance of the configuration</summary>
        public static UniversalWeighingControllerConfiguration Instance => Singleton<UniversalWeighingControllerConfiguration>.Instance;

        public ScaleMonitorConfiguration ScaleMonitor { get; set; }

        /// <summary>Gets or sets the universal controller scale REST service configuration.</summary>
        public WebServiceConfig WeightManagement { get; set; }

        public UniversalWeighingControllerBehaviorsConfiguration Behaviors { get; set; }


        /// <summary>Initializes a new instance of the <see cref="UniversalWeighingControllerConfiguration" /> class.</summary>
        private UniversalWeighingControllerConfiguration()
        {
            this.ScaleMonitor = new ScaleMonitorConfiguration();
            this.WeightManagement = new WebServiceConfig();
            this.Behaviors = new UniversalWeighingControllerBehaviorsConfiguration();
        }
    }
}
