/*
 * Builds a Caliburn.Micro screen from a DialogConfiguration, with an optional attendant session.
 * ScreenId is the screen's key; neither member returns null.
 */
using Caliburn.Micro;
using Core.Types;

using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Interfaces
{
   public interface IInputScreenFactory
   {
      [NotNull]
      string ScreenId { get; }

      [NotNull]
      IScreen Create([NotNull] DialogConfiguration configuration, IAttendantSession attendantSession = null);
   }
}
