/*
 * Base class for SCO states. It holds a state's type, its activity phase, its workstation and
 * attendant modes and the receipt positions it works on, and it drives the phase changes. Activate
 * and Deactivate get their controller from the injected factory, while Process always builds a
 * ScoStateProcessingController. Each call replaces the single active controller, which Cancel then
 * stops. The three mutable values each have their own lock, so readers on other threads see whole
 * values, but no lock covers several values at once. Subclasses hook into execution through
 * OnProcessing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public abstract class ScoState : IScoState
	{
		/// <summary>
		/// Holds the controller from the latest Activate, Deactivate or Process call, and Cancel
		/// acts only on this one.
		/// </summary>
		private ScoStateTransitionController activeController;
		private ScoStateActivityPhase activityPhase;

		private ScoStateWorkstationMode workstationMode;
		private ScoStateAttendantMode attendantMode;
		
		/// <summary>
		/// Each value has its own lock object, so reading one value never waits on a write to
		/// another.
		/// </summary>
		private readonly object syncActivityPhase = new object();
		private readonly object syncWorkstationMode = new object();
		private readonly object syncAttendantMode = new object();

		private readonly OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted;

		private readonly IScoStateTransitionControllerFactory transitionControllerFactory;

		public ScoStateType Type { get; }

		public ScoStateActivityPhase ActivityPhase
		{
			get
			{
				lock (syncActivityPhase)
				{
					return activityPhase;
				}
			}
			private set { lock (syncActivityPhase) activityPhase = value; }
		}

		public ScoStateAttendantMode AttendantMode
		{
			get
			{
				lock (syncAttendantMode)
				{
					return attendantMode;
				}
			}
			private set { lock (syncAttendantMode) attendantMode = value; }
		}

		public ScoStateWorkstationMode WorkstationMode
		{
			get
			{
				lock (syncWorkstationMode)
				{
					return workstationMode;
				}
			}
			private set { lock (syncWorkstationMode) workstationMode = value; }
		}

		public IReadOnlyList<ReceiptPosition> ProcessingPositions { get;  }

		public void Activate(ScoStateTransitionTrigger transitionTrigger, System.IObserver<ScoStateChange> observer)
		{
			// The phase is set before the controller is created, so it already reads Activating
			// while the controller is being set up.
			ActivityPhase = ScoStateActivityPhase.Activating;
			activeController = transitionControllerFactory.CreateActivationController(transitionTrigger, this);
			activeController.StartStageProcessingCompletionMonitor(transitionTrigger, observer);
		}

		public void Deactivate(ScoStateTransitionTrigger transitionTrigger, System.IObserver<ScoStateChange> observer)
		{
			ActivityPhase = ScoStateActivityPhase.Deactivating;
			activeController = transitionControllerFactory.CreateDeactivationController(transitionTrigger, this);
			activeController.StartStageProcessingCompletionMonitor(transitionTrigger, observer);
		}

		public void Process(ScoStateTransitionTrigger transitionTrigger, System.IObserver<ScoStateChange> observer)
		{
			// A state canceled before Process skips execution and OnProcessing. The completion
			// event is still raised, then with Canceled as the phase.
			if (ActivityPhase != ScoStateActivityPhase.Canceled)
			{
				ActivityPhase = ScoStateActivityPhase.Executing;
				activeController = new ScoStateProcessingController(this);
				activeController.StartStageProcessingCompletionMonitor(transitionTrigger, observer);

				OnProcessing();
			}

			// This is raised on both paths. After a normal run it reports the phase current at
			// this point, which is Executing unless another call changed it in the meantime.
			onScoStateActivityPhaseCompleted?.Invoke(ActivityPhase);
		}

		protected ScoState(
			ScoStateType type,
			ScoStateAttendantMode attendantMode,
			ScoStateWorkstationMode workstationMode,
			IEnumerable<ReceiptPosition> processingPositions,
			IScoStateTransitionControllerFactory transitionControllerFactory,
			OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted)
		{
			Type = type;
			// The phase stays Unknown until the first Activate, Deactivate, Process or Cancel.
			ActivityPhase = ScoStateActivityPhase.Unknown;
			AttendantMode = attendantMode;
			WorkstationMode = workstationMode;
			// ToList copies the input, so later changes to the caller's sequence do not show in
			// ProcessingPositions.
			ProcessingPositions = new ReadOnlyCollection<ReceiptPosition>(processingPositions.ToList());

			this.transitionControllerFactory = transitionControllerFactory;
			this.onScoStateActivityPhaseCompleted = onScoStateActivityPhaseCompleted;
		}

		public void MoveToLockedMode()
		{
			WorkstationMode = ScoStateWorkstationMode.Locked;
		}

		public void MoveToUnlockedMode()
		{
			WorkstationMode = ScoStateWorkstationMode.Unlocked;
		}

		public void MoveToAttendedMode(IAttendedModeDescriptor descriptor)
		{
			// A fresh mode object keeps the descriptor, which IsAttendedModeEnabled later hands
			// back.
			AttendantMode = new ScoStateAttendedMode(descriptor);
		}
		public void MoveToUnattendedMode()
		{
			AttendantMode = new ScoStateUnattendedMode();
		}

		public bool IsAttendedModeEnabled(out IAttendedModeDescriptor descriptor)
		{
			return AttendantMode.IsAttendedModeEnabled(out descriptor);
		}

		/// <summary>
		/// True only for the four receipt state types; every other type counts as outside a
		/// customer transaction.
		/// </summary>
		public bool IsInCustomerTransaction()
		{
			return Type == ScoStateType.ReceiptAddArticle ||
				   Type == ScoStateType.ReceiptRemoveArticle ||
				   Type == ScoStateType.ReceiptPayment ||
				   Type == ScoStateType.ReceiptIdle;
		}

		public void Cancel(ScoStateTransitionTrigger transitionTrigger)
		{
			// Cancel needs an earlier Activate, Deactivate or Process, since it calls the active
			// controller. Setting Canceled first makes a later Process skip its work.
			ActivityPhase = ScoStateActivityPhase.Canceled;
			activeController.Cancel();
		}

		protected virtual void OnProcessing() { }

		/// <summary>
		/// Unattended mode always reports false with a null descriptor.
		/// </summary>
		protected class ScoStateUnattendedMode : ScoStateAttendantMode
		{
			public override bool IsAttendedModeEnabled(out IAttendedModeDescriptor outConfiguration)
			{
				outConfiguration = null;
				return false;
			}
		}

		protected class ScoStateAttendedMode : ScoStateAttendantMode
		{
			private readonly IAttendedModeDescriptor configuration;

			public override bool IsAttendedModeEnabled(out IAttendedModeDescriptor outConfiguration)
			{
				outConfiguration = configuration;
				return true;
			}

			public ScoStateAttendedMode(IAttendedModeDescriptor configuration)
			{
				this.configuration = configuration;
			}
		}
	}
}
