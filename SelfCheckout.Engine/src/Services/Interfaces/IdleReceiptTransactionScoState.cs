/*
 * Holds a state of type ReceiptIdle. It passes an empty position list and no extra behaviour to
 * the base state, so what happens on entry and exit is set by the controller factory its creator
 * supplies.
 */
using Caliburn.Micro;

using System.Collections.Generic;

using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class IdleReceiptTransactionScoState : ScoState
    {
        public IdleReceiptTransactionScoState(
            ScoStateAttendantMode attendantMode,
            ScoStateWorkstationMode workstationMode,
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
            : base(
                ScoStateType.ReceiptIdle,
                attendantMode,
                workstationMode,
                new List<ReceiptPosition>(),
                transitionControllerFactory,
                onScoStateActivityPhaseCompleted)
        {
        }
    }
}
