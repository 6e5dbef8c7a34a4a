/*
 * Window settings. The constructor sets defaults of 1920 by 1080 and a DPI factor of 1.0; Name
 * stays null and every flag stays false.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class DisplayConfiguration
   {
      public string Name { get; set; }
      public int Width { get; set; }
      public int Height { get; set; }
      public bool FullScreen { get; set; }
      public bool Topmost { get; set; }
      public bool ShowMouseCursor { get; set; }
      public double DpiAwareFactor { get; set; }

      public DisplayConfiguration()
      {
         Width = 1920;
         Height = 1080;
         DpiAwareFactor = 1.0;
      }
   }
}
