/*
 * Holds the state of a workstation waiting for a customer. It passes an empty position list to the
 * base state and adds nothing of its own, so its transitions come from the controller factory it
 * is given.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class AwaitingCustomerScoState : ScoState
    {
        public AwaitingCustomerScoState(
            ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode,
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted) 
            : base(
                ScoStateType.AwaitingCustomer, 
                attendantMode,
                workstationMode, 
                new List<ReceiptPosition>(), 
                transitionControllerFactory,
                onScoStateActivityPhaseCompleted)
        {
        }
    }
}
