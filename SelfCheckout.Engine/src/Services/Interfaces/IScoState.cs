/*
 * One operating state of the terminal: it exposes its type, current activity phase, attendant and
 * workstation modes, and the receipt positions being processed. Activate, Process and Deactivate
 * receive the triggering transition and an observer to report ScoStateChange values to.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IScoState
    {
        ScoStateType Type { get; }

        ScoStateActivityPhase ActivityPhase { get; }

        ScoStateAttendantMode AttendantMode { get; }

        ScoStateWorkstationMode WorkstationMode { get; }

        IReadOnlyList<ReceiptPosition> ProcessingPositions { get; }

        void Activate(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer);

        void Deactivate(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer);

        void Process(ScoStateTransitionTrigger transitionTrigger, IObserver<ScoStateChange> observer);

        /// <summary>
        /// These mode switches mirror those on IScoStateService.
        /// </summary>
        void MoveToLockedMode();

        void MoveToUnlockedMode();

        void MoveToAttendedMode(IAttendedModeDescriptor descriptor);

        void MoveToUnattendedMode();

        bool IsAttendedModeEnabled(out IAttendedModeDescriptor descriptor);

        bool IsInCustomerTransaction();

        /// <summary>
        /// Cancel takes the trigger that aborts the state.
        /// </summary>
        void Cancel(ScoStateTransitionTrigger transitionTrigger);
    }
}
