/*
 * Holds the state of a receipt in payment. It carries no positions and adds no behaviour, so its
 * transition handling comes from the controller factory its creator builds.
 */
using System.Collections.Generic;

using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    internal class PaymentScoState : ScoState
    {
        public PaymentScoState(ScoStateAttendantMode attendantMode, 
            ScoStateWorkstationMode workstationMode,
            IScoStateTransitionControllerFactory transitionControllerFactory,
            OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted) 
            : base(ScoStateType.ReceiptPayment, attendantMode, workstationMode, new List<ReceiptPosition>(), 
                transitionControllerFactory, onScoStateActivityPhaseCompleted)
        {
        }
    }
}
