/*
 * Holds the state of a closed workstation. It has no receipt positions and adds no behaviour,
 * relying on the transition controller factory it is given.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class ClosedScoState : ScoState
    {
        public ClosedScoState(ScoStateAttendantMode attendantMode, ScoStateWorkstationMode workstationMode,
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
            : base(ScoStateType.Closed, attendantMode, workstationMode, new List<ReceiptPosition>(), transitionControllerFactory,
                onScoStateActivityPhaseCompleted)
        {
        }
    }
}
