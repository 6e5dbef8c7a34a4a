/*
 * Describes one raised alert: a string type, a multi-language message and a time. All three are
 * set once in the constructor and are read-only afterwards.
 */
using System;
using Core.Resources;
using Core.Types;

namespace SelfCheckout.Engine.Interfaces.Alerts.Entities
{
   public class Alert
   {
      [NotNull]
      public string Type { get; }

      [NotNull]
      public IMultiLangString Message { get; }

      public DateTime Time { get; }

      public Alert([NotNull] string type, [NotNull] IMultiLangString message, DateTime time)
      {
         Type = type;
         Message = message;
         Time = time;
      }
   }
}
