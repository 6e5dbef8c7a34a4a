namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class IdlenessDetectorConfiguration
   {
      public bool Enabled { get; set; }
      public int IdleTimeInSeconds { get; set; }
      public bool DetectProlongedInactivity { get; set; }
      public int ProlongedInactivityProportion { get; set; }
      public int IdleTimeMilis => 1000 * IdleTimeInSeconds;
      public int ProlongedTimeMilis => ProlongedInactivityProportion * IdleTimeMilis;

      public IdlenessDetectorConfiguration()
      {
         ProlongedInactivityProportion = 3;
         IdleTimeInSeconds = int.MaxValue;
      }
   }
}
