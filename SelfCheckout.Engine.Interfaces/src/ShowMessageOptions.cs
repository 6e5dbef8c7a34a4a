/*
 * Optional display settings for a message: a timeout in milliseconds, extra text, an access right
 * id and an audio message. Each is null when unused.
 */
using Core.Types;

namespace SelfCheckout.Engine.Interfaces
{
   public class ShowMessageOptions
   {
      public int? TimeoutMs { get; set; }

      [CanBeNull]
      public string AdditionalMessage { get; set; }

      [CanBeNull]
      public string AccessRightId { get; set; }

      public AuditoryInformationType? AuditoryMessage { get; set; }
   }
}
