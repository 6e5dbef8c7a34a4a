/*
 * Builds the controllers that run the activation and deactivation phases of an SCO state. The
 * single-argument constructor supplies no-op NullStateFinalizer guards. In either case each guard
 * is wrapped in a LoggingStateFinalizer, and the same two wrapped instances and the same
 * phase-completed event are shared by every controller this factory creates.
 */
using SelfCheckout.Engine.Loggers;

namespace SelfCheckout.Engine.Services.Interfaces
{
	/// <summary>
	/// A completion guard whose Complete does nothing, for states that need no extra work when a
	/// phase ends.
	/// </summary>
	internal class NullStateFinalizer : IScoStateProcessingCompletionGuard
	{
		public void Complete(ScoStateTransitionTrigger transitionTrigger) { }
	}

	internal class GenericScoStateTransitionControllerFactory : IScoStateTransitionControllerFactory
	{
		private readonly IScoStateProcessingCompletionGuard activationCompletionGuard;
		private readonly IScoStateProcessingCompletionGuard deactivationCompletionGuard;
		private readonly OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted;

		public GenericScoStateTransitionControllerFactory(OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
			: this(new NullStateFinalizer(), new NullStateFinalizer(), onScoStateActivityPhaseCompleted) { }

		public GenericScoStateTransitionControllerFactory(
			IScoStateProcessingCompletionGuard activationCompletionGuard,
			IScoStateProcessingCompletionGuard deactivationCompletionGuard,
			OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
		{
			// The guards passed in reach the controllers only through these wrappers, never
			// directly.
			this.activationCompletionGuard = new LoggingStateFinalizer(activationCompletionGuard);
			this.deactivationCompletionGuard = new LoggingStateFinalizer(deactivationCompletionGuard);
			this.onScoStateActivityPhaseCompleted = onScoStateActivityPhaseCompleted;
		}

		public ScoStateActivationTransitionController CreateActivationController(
			ScoStateTransitionTrigger transitionTrigger,
			IScoState scoState)
		{
			// The trigger is not forwarded; the controller receives only the guard, the event and
			// the state.
			return new GenericScoStateActivationTransitionController(activationCompletionGuard,onScoStateActivityPhaseCompleted, scoState);
		}

		public ScoStateDeactivationTransitionController CreateDeactivationController(
			ScoStateTransitionTrigger transitionTrigger,
			IScoState scoState)
		{
			// Deactivation uses the base controller type, whereas activation uses the generic
			// subclass.
			return new ScoStateDeactivationTransitionController(deactivationCompletionGuard, onScoStateActivityPhaseCompleted, scoState);
		}
	}
}
