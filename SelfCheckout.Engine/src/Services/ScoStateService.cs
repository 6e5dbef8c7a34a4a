/*
 * Runs the checkout state machine: a configured factory maps each transition trigger to a new
 * state, and a switch to that state is split into deactivate, activate and process steps run on a
 * dedicated thread. Steps wait in awaitingQueue and move to processingQueue one per
 * OnStageCompleted call, so states pace their own transitions through the callback they receive.
 * State changes and workstation and attendant mode changes are published through behavior
 * subjects, whose subscribers get the latest value at once. The service starts in an offline state
 * and queues its initial WorkstationInitialized processing in the constructor.
 */
namespace SelfCheckout.Engine.Services
{
  using System;
  using System.Collections.Generic;
  using System.Reactive;
  using System.Reactive.Subjects;
  using Core.Multithreading;
  using Interfaces;
  using log4net;

  internal class ScoStateService : IScoStateService
  {
    private readonly object syncObject = new object();
    /// <summary>
    /// Filled by Configure; RequestTransition throws KeyNotFoundException for a trigger type with
    /// no factory.
    /// </summary>
    private readonly Dictionary<ScoStateTransitionTriggerType, IScoStateFactory> factories = new Dictionary<ScoStateTransitionTriggerType, IScoStateFactory>();
    private readonly BlockingQueue<Action> processingQueue = new BlockingQueue<Action>();
    /// <summary>
    /// Transition steps held back until an OnStageCompleted call releases the next one to the
    /// processing thread.
    /// </summary>
    private readonly BlockingQueue<Action> awaitingQueue = new BlockingQueue<Action>();
    private readonly ILog logger = LogManager.GetLogger(typeof(ScoStateService));

    private readonly BehaviorSubject<ScoStateChange> scoStateChangeSubject;
    private readonly BehaviorSubject<ScoWorkstationModeChange> scoWorkstationModeChangeSubject;
    private readonly BehaviorSubject<ScoAttendantModeChange> scoAttendantModeChangeSubject;

    private IScoState currentState;

    public IScoState CurrentState
    {
      get
      {
        lock (this.syncObject)
        {
          return this.currentState;
        }
      }

      private set
      {
        lock (this.syncObject)
        {
          this.currentState = value;
        }
      }
    }

    public ScoStateService()
    {
      // Every state this service installs, including the first, is wrapped in LoggingScoState.
      this.currentState = new LoggingScoState(new OfflineScoState(this.OnStageCompleted));

      ScoStateActivationTransitionController scoStateActivationTransitionController = new GenericScoStateActivationTransitionController(null, null, this.CurrentState);
      // Seeded so early subscribers at once see an activation of the offline state.
      this.scoStateChangeSubject = new BehaviorSubject<ScoStateChange>(
        new ScoStateActivation(new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.WorkstationInitialized), scoStateActivationTransitionController)
        );

      this.scoWorkstationModeChangeSubject = new BehaviorSubject<ScoWorkstationModeChange>(new ScoWorkstationModeChange(this.currentState.WorkstationMode));
      this.scoAttendantModeChangeSubject   = new BehaviorSubject<ScoAttendantModeChange>(new ScoAttendantModeChange(this.currentState.AttendantMode));

      ThreadManager.Instance.CreateAndStartThread(this.RunStatesProcessingThread);

      ThreadManager.Instance.ShutdownEvent += () =>
      {
        this.processingQueue.Abandon();
        this.awaitingQueue.Abandon();
      };

      // Goes straight to processingQueue, so the first processing needs no stage completion to
      // start.
      this.processingQueue.Put(() => this.CurrentState.Process(new GenericScoStateTransitionTrigger(ScoStateTransitionTriggerType.WorkstationInitialized), this.scoStateChangeSubject.AsObserver()));
    }

    public void RequestTransition(ScoStateTransitionTrigger transitionTrigger)
    {
      this.logger.Info($"Requesting transition [{this.CurrentState.Type}][{transitionTrigger.Type}][{transitionTrigger.IsTransactionOpenedTrigger()}]");

      // A state still activating is cancelled with the new trigger before its replacement is
      // built.
      if (this.CurrentState.ActivityPhase == ScoStateActivityPhase.Activating)
      {
        this.CurrentState.Cancel(transitionTrigger);
      }

      // The new state inherits the current attendant and workstation modes and gets
      // OnStageCompleted as its stage callback.
      LoggingScoState newState = new LoggingScoState(this.factories[transitionTrigger.Type].Create(transitionTrigger, this.CurrentState.AttendantMode, this.CurrentState.WorkstationMode, this.OnStageCompleted));
      // If the trigger maps to the same state type, nothing is queued and the newly built state is
      // discarded.
      if (newState.Type != this.CurrentState.Type)
      {
        // The three steps are put in deactivate, activate, process order; each runs only after a
        // later OnStageCompleted call moves it to processingQueue.
        this.awaitingQueue.Put(() =>
        {
          this.CurrentState.Deactivate(transitionTrigger, this.scoStateChangeSubject.AsObserver());
        });

        this.awaitingQueue.Put(() =>
        {
          // CurrentState is replaced on the processing thread, so callers reading CurrentState
          // before this step still see the old state.
          this.CurrentState = newState;
          this.CurrentState.Activate(transitionTrigger, this.scoStateChangeSubject.AsObserver());
        });

        this.awaitingQueue.Put(() =>
        {
          this.CurrentState.Process(transitionTrigger, this.scoStateChangeSubject.AsObserver());
        });
      }

    }

    public void RequestTransition(ScoStateTransitionTriggerType transitionTriggerType)
    {
      this.logger.Info($"Requesting transition [{this.CurrentState.Type}][{transitionTriggerType}]");

      ScoStateTransitionTrigger transitionTrigger;
      switch (transitionTriggerType)
      {
        case ScoStateTransitionTriggerType.TransactionArticleAdded:
          // Article triggers built from a bare type carry empty position lists and a null last
          // argument.
          transitionTrigger = new TransactionArticleAddedScoStateTransitionTrigger(new List<CashRegister.Entities.ReceiptPosition>(), global::CashRegister.Entities.PluInputMode.Code, null);
          break;

        case ScoStateTransitionTriggerType.TransactionArticleRemoved:
          transitionTrigger = new TransactionArticleRemovedScoStateTransitionTrigger(new List<CashRegister.Entities.ReceiptPosition>());
          break;

        default:
          transitionTrigger = new GenericScoStateTransitionTrigger(transitionTriggerType);
          break;
      }

      this.RequestTransition(transitionTrigger);
    }

    public void MoveToLockedMode()
    {
      this.logger.Info("MoveToLockedMode");

      // The mode change is applied to the current state on the caller's thread, then the mode the
      // state reports afterwards is published.
      this.CurrentState.MoveToLockedMode();

      this.scoWorkstationModeChangeSubject.OnNext(new ScoWorkstationModeChange(this.CurrentState.WorkstationMode));
    }

    public void MoveToUnlockedMode()
    {
      this.logger.Info("MoveToUnlockedMode");

      this.CurrentState.MoveToUnlockedMode();

      this.scoWorkstationModeChangeSubject.OnNext(new ScoWorkstationModeChange(this.CurrentState.WorkstationMode));
    }

    public void MoveToAttendedMode(IAttendedModeDescriptor descriptor)
    {
      this.logger.Info("MoveToAttendedMode");

      // The attendant mode the state reports after the change is what subscribers receive.
      this.CurrentState.MoveToAttendedMode(descriptor);

      this.scoAttendantModeChangeSubject.OnNext(new ScoAttendantModeChange(this.CurrentState.AttendantMode));
    }

    public void MoveToUnattendedMode()
    {
      this.logger.Info("MoveToUnattendedMode");

      this.CurrentState.MoveToUnattendedMode();

      this.scoAttendantModeChangeSubject.OnNext(new ScoAttendantModeChange(this.CurrentState.AttendantMode));
    }

    public bool IsAttendedModeEnabled(out IAttendedModeDescriptor descriptor)
    {
      return this.CurrentState.IsAttendedModeEnabled(out descriptor);
    }

    public IDisposable Subscribe(IObserver<ScoStateChange> observer)
    {
      return this.scoStateChangeSubject.Subscribe(observer);
    }

    public IDisposable Subscribe(IObserver<ScoWorkstationModeChange> observer)
    {
      return this.scoWorkstationModeChangeSubject.Subscribe(observer);
    }

    public IDisposable Subscribe(IObserver<ScoAttendantModeChange> observer)
    {
      return this.scoAttendantModeChangeSubject.Subscribe(observer);
    }

    public IScoStateService Configure(IEnumerable<ScoStateTransitionTriggerType> stateTriggers, IScoStateFactory factory)
    {
      foreach (ScoStateTransitionTriggerType stateTrigger in stateTriggers)
      {
        // Dictionary.Add throws ArgumentException if a trigger type is already configured;
        // returning this lets calls be chained.
        this.factories.Add(stateTrigger, factory);
      }

      return this;
    }

    private void RunStatesProcessingThread()
    {
      while (ThreadManager.Instance.IsRunning)
      {
        try
        {
          // A failing step is logged at Debug and the loop goes on; it ends only once
          // ThreadManager stops running.
          this.processingQueue.Get()();
        }
        catch (Exception ex)
        {
          this.logger.Debug(ex);
        }
      }
    }

    private void OnStageCompleted(ScoStateActivityPhase activityPhase)
    {
      // Each completed stage releases one awaiting step; the phase argument is not used.
      Action action = this.awaitingQueue.Get();

      this.processingQueue.Put(action);
    }

    private class OfflineScoState : ScoState
    {
      /// <summary>
      /// Initial state: offline, unattended, unlocked, with no receipt positions.
      /// </summary>
      public OfflineScoState(OnScoStateActivityPhaseCompletedEvent onScoStateActivityPhaseCompleted) : base(ScoStateType.Offline, new ScoStateUnattendedMode(), ScoStateWorkstationMode.Unlocked, new List<CashRegister.Entities.ReceiptPosition>(), new GenericScoStateTransitionControllerFactory(onScoStateActivityPhaseCompleted), onScoStateActivityPhaseCompleted) {}
    }
  }
}
