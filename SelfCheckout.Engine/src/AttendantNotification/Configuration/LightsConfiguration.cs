/*
 * Holds the configured list of state-to-light-pattern mappings, reached through one shared
 * instance.
 */
namespace SelfCheckout.Engine.AttendantNotification.Configuration
{
    using System.Collections.Generic;

    using Core.Types;

    internal class LightsConfiguration
    {
        private LightsConfiguration()
        {
            // The list starts empty, so callers can add to it or enumerate it without a null
            // check.
            AppStateLightPatternMappings = new List<AppStateLightPatternMapping>();
        }

        public List<AppStateLightPatternMapping> AppStateLightPatternMappings { get; set; }

        public static LightsConfiguration Instance
        {
            get { return Singleton<LightsConfiguration>.Instance; }
        }
    }
}
