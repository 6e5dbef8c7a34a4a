/*
 * Pairs an application state name with a light pattern name and a priority.
 */
namespace SelfCheckout.Engine.AttendantNotification.Configuration
{
    internal sealed class AppStateLightPatternMapping
    {
        public string AppState { get; set; }

        public int Priority { get; set; }

        public string LightPattern { get; set; }
    }
}
