/*
 * Keeps attendant verification keyed by a request origin id, which every origin-based member
 * requires to be non-null. Verification is started and stopped per origin, VerifyAttendant takes a
 * VerifyUserRequest and an optional access right, HasRightTo checks one right, and CreateSession
 * never returns null.
 */
using System;
using Core.Types;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
    /// <summary>
    /// AttendantInformation values are pushed to observers through IObservable.
    /// </summary>
    public interface IAttendantService : IObservable<AttendantInformation>
    {
        bool IsAttendantVerified([NotNull] string requestOriginId);

        void StartVerification([NotNull] string requestOriginId);

        void StopVerification([NotNull] string requestOriginId);

        void VerifyAttendant([NotNull] string requestOriginId, VerifyUserRequest verifyUserRequest, [CanBeNull] string accessRight = null);

        [NotNull]
        IAttendantSession CreateSession(string requestOriginId);

        bool HasRightTo([NotNull] string requestOriginId, string accessRightId);

        /// <summary>
        /// The session may be null here, unlike the origin ids elsewhere.
        /// </summary>
        void LogActivity([CanBeNull] IAttendantSession attendantSession, AttendantActivity activity);
    }
}
