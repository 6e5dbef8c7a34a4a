/*
 * Event payload listing available attendant command providers; it keeps the passed sequence
 * reference, so later changes to that collection show through.
 */
using SelfCheckout.RemoteManagement.Services;
using System.Collections.Generic;

namespace SelfCheckout.RemoteManagement.Interfaces.Events
{
    public class AttendantCommandChange
    {
        public IEnumerable<AttendantCommandProvider> AvailableCommands { get; }

        public AttendantCommandChange(IEnumerable<AttendantCommandProvider> availableCommands)
        {
            this.AvailableCommands = availableCommands;
        }
    }
}
