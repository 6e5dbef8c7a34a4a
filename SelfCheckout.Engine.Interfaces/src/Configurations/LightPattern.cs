/*
 * A named light pattern with a pulse length in milliseconds and a list of lights, each a color and
 * a blink flag. The Lights list starts empty.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class LightPattern
   {
      public string Name { get; set; }
      public int PulseInMilliseconds { get; set; }
      public List<Light> Lights { get; set; }

      public LightPattern()
      {
         Lights = new List<Light>();
      }
   }

   public sealed class Light
   {
      public string Color { get; set; }
      public bool Blinking { get; set; }
   }
}
