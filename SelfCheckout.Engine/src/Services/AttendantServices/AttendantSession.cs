/*
 * Wraps one attendant's details and answers permission checks by asking the register service about
 * that attendant's username. Disposing the session hands control back to its owner through the
 * callback it was given.
 */
using System;

using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Services.AttendantServices
{
    internal class AttendantSession : IAttendantSession
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly Action onDispose;

        public AttendantSession(AttendantInformation attendantInformation, LorleRelRegisterService cashRegisterService, Action onDispose)
        {
            this.cashRegisterService = cashRegisterService;
            this.onDispose = onDispose;

            AttendantInformation = attendantInformation;
        }

        public AttendantInformation AttendantInformation { get; private set; }

        public bool HasRightTo(string accessRightId)
        {
            // A null, empty or whitespace right id counts as no requirement and is granted without
            // querying the register service.
            if (string.IsNullOrWhiteSpace(accessRightId))
                return true;

            return cashRegisterService.VerifyUserRights(new VerifyPermissionsRequest
            {
                Username = AttendantInformation.Username,
                AccessRightId = accessRightId
            }).IsGranted;
        }

        public void Dispose()
        {
            // Each Dispose call runs the callback once more, so the owner is told of every call.
            onDispose();
        }
    }
}
