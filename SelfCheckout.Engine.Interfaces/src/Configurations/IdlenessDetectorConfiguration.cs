/*
 * Idle detection settings. The millisecond properties are derived from the seconds in long
 * arithmetic and clamped to int.MaxValue.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class IdlenessDetectorConfiguration
   {
      public bool Enabled { get; set; }
      public int IdleTimeInSeconds { get; set; }
      public bool DetectProlongedInactivity { get; set; }
      public int ProlongedInactivityProportion { get; set; }
      public int IdleTimeMilis => (int)System.Math.Min(1000L * IdleTimeInSeconds, int.MaxValue);
      /// <summary>
      /// For example, 60 s gives 60000 ms, and times the proportion 3 gives 180000 ms. At the
      /// default of int.MaxValue seconds, both values clamp to int.MaxValue.
      /// </summary>
      public int ProlongedTimeMilis => (int)System.Math.Min((long)ProlongedInactivityProportion * IdleTimeMilis, int.MaxValue);

      public IdlenessDetectorConfiguration()
      {
         ProlongedInactivityProportion = 3;
         IdleTimeInSeconds = int.MaxValue;
      }
   }
}
