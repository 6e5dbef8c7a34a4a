/*
 * Light settings: state-to-pattern mappings and pattern definitions, both created as empty lists,
 * plus a signal-logging flag that is false by default.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class LightsConfiguration
   {
      public List<AppStateLightPatternMapping> AppStateLightPatternMappings { get; set; }
      public List<LightPattern> LightPatterns { get; set; }
      public bool LogLightSignals { get; set; }

      public LightsConfiguration()
      {
         AppStateLightPatternMappings = new List<AppStateLightPatternMapping>();
         LightPatterns = new List<LightPattern>();
      }
   }
}
