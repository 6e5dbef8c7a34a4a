/*
 * Holds the current AttendantInformation, publishes it to observers and creates sessions under
 * policy settings: the allowed request origin id, locked-workstation sessions, and concurrent
 * sessions.
 */
using System;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Services.AttendantServices
{
    public interface IAttendantSessionManager : IObservable<AttendantInformation>
    {
        string RequestOriginIdAllowed { get; }

        bool AllowSessionOnLockedWorkstation { get; }

        bool AllowConcurrentSessions { get; }

        AttendantInformation AttendantInformation { get; set; }

        IAttendantSession CreateSession();
    }
}
