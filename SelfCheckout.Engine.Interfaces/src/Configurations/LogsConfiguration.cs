/*
 * Log retention counts in days, for archiving and for deleting; both are 0 by default.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class LogsConfiguration
   {
      public int DaysToArchiveLogs { get; set; }

      public int DaysToDeleteLogs { get; set; }
   }
}
