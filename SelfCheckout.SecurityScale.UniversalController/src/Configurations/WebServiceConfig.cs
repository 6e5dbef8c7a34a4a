using Core.Configuration;

namespace SelfCheckout.SecurityScale.UniversalController.Configurations
{
    /// <summary>Configuration for a web service.</summary>
    internal sealed class WebServiceConfig
    {
        /// <summary>Gets or sets the weight management service base URL.</summary>
        public string Url { get; set; }
    }
}
