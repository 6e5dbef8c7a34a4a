/*
 * Links an application state name to a light pattern name, with an integer priority.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class AppStateLightPatternMapping
   {
      public string AppState { get; set; }
      public int Priority { get; set; }
      public string LightPattern { get; set; }
   }
}
