using Core.Configuration;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for the scale monitor.</summary>
    public sealed class ScaleMonitorConfiguration
    {
        /// <summary>Gets or sets the amount of time to wait between polling attempts.</summary>
        public int TimeToWaitBetweenTwoReads { get; set; }

        /// <summary>Initializes a new instance of the <see cref="ScaleMonitorConfiguration" /> class.</summary>
        public ScaleMonitorConfiguration()
        {
            this.TimeToWaitBetweenTwoReads = 1000;
        }
    }
}
