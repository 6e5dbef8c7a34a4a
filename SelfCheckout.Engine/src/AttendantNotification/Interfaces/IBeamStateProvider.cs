/*
 * Picks a state string from a set of discriminators.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.AttendantNotification.Interfaces
{
    public interface IBeamStateProvider
    {
        string GetState(IEnumerable<IBeamStateDiscriminator> discriminators);
    }
}
