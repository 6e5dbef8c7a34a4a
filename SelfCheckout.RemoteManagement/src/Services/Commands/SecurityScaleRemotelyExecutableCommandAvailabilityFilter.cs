using System.Collections.Generic;
using SelfCheckout.RemoteManagement.Interfaces;

namespace SelfCheckout.RemoteManagement.Services.Commands
{
    /// <summary>
    /// Lets every remotely executable command through; the security scale's own command provider decides
    /// by itself when its command is available.
    /// </summary>
    internal class SecurityScaleRemotelyExecutableCommandAvailabilityFilter : IRemotelyExecutableAttendantCommandAvailabilityFilter
    {
        public IEnumerable<IRemotelyExecutableAttendantCommandCreator> Select(IEnumerable<IRemotelyExecutableAttendantCommandCreator> inCommands)
        {
            return inCommands;
        }
    }
}
