/*
 * Registers audio messages per information type, optionally per language, with an optional repeat
 * interval and play delay. It then plays them by enum or string key. Playback returns a handle,
 * possibly null, whose value must be used to stop the playback later.
 */
using Core.Types;

namespace SelfCheckout.Engine.Interfaces
{
   public interface ICustomerAuditoryInformation
   {
      void RegisterAuditoryInformation([NotNull] string language, [NotNull] string informationType, [NotNull] string messageFilePath, [CanBeNull] int? repeatInterval = null, [CanBeNull] int? playDelay = null);

      void RegisterAuditoryInformation([NotNull] string informationType, [NotNull] string messageFilePath, [CanBeNull] int? repeatInterval = null, [CanBeNull] int? playDelay = null);

      [CanBeNull]
      [MustUseReturnValue]
      ICustomerAuditoryInformationPlaybackHandle PlayInformation(AuditoryInformationType informationType);

      [CanBeNull]
      [MustUseReturnValue]
      ICustomerAuditoryInformationPlaybackHandle PlayInformation([NotNull] string informationType);
   }
}
