/*
 * Top-level state machine: holds the current state, accepts transition requests by trigger or
 * trigger type, and switches locked or unlocked and attended or unattended modes.
 */
using System;
using System.Collections.Generic;

namespace SelfCheckout.Engine.Services.Interfaces
{
    /// <summary>
    /// Publishes state, workstation-mode and attendant-mode changes as three streams; with three
    /// IObservable types, Rx lambda subscriptions need a cast or an explicit type argument.
    /// </summary>
    public interface IScoStateService : IObservable<ScoStateChange>, IObservable<ScoWorkstationModeChange>, IObservable<ScoAttendantModeChange>
    {
        IScoState CurrentState { get; }

        void RequestTransition(ScoStateTransitionTrigger transitionTrigger);

        void RequestTransition(ScoStateTransitionTriggerType transitionTriggerType);

        void MoveToLockedMode();

        void MoveToUnlockedMode();

        void MoveToAttendedMode(IAttendedModeDescriptor descriptor);

        void MoveToUnattendedMode();

        bool IsAttendedModeEnabled(out IAttendedModeDescriptor descriptor);

        /// <summary>
        /// Sets the accepted trigger types and the state factory, and returns the service for
        /// chaining.
        /// </summary>
        IScoStateService Configure(IEnumerable<ScoStateTransitionTriggerType> stateTriggers, IScoStateFactory factory);
    }
}
