/*
 * Narrows a sequence of command creators to those it selects as available.
 */
using System.Collections.Generic;

namespace SelfCheckout.RemoteManagement.Interfaces
{
    public interface IRemotelyExecutableAttendantCommandAvailabilityFilter
    {
        IEnumerable<IRemotelyExecutableAttendantCommandCreator> Select(IEnumerable<IRemotelyExecutableAttendantCommandCreator> inCommands);
    }
}
