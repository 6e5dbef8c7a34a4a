using System.Collections.Generic;
using System.Linq;
using SelfCheckout.Engine.AttendantNotification.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Provides name of the beam light pattern for the current state.
    /// </summary>
    public class BeamStateProvider : IBeamStateProvider
    {
        public string GetState(IEnumerable<IBeamStateDiscriminator> discriminators)
        {
            return discriminators
                       .Where(x => x.IsInState())
                       .OrderBy(x => x.Priority)
                       .Select(x => x.BeamPattern)
                       .FirstOrDefault()
                ?? "default";
        }
    }
}
