/*
 * Runs the cash register's event loop on the main thread over a stack of states held by the active
 * session. Initialize pushes the first state, and MainLoop calls DoStep repeatedly. Each step
 * first applies any pending nextState by replacing the top of the stack and aligns ActiveState
 * with the stack top. It then takes one event from EventQueue and offers it in turn to the
 * internal invoke handlers, the display device, the top state's dispatcher and finally the
 * unhandled-event path. CallState pushes a modal state and runs a nested MainLoop until
 * ReturnFromState pops it, while other threads reach the main thread through Invoke and
 * InvokeAsynch events posted to the same queue.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Autofac.Core;
using CashRegister.Base.Interfaces;
using CashRegister.Engine.Base;
using CashRegister.Engine.Devices;
using CashRegister.Engine.Events;
using CashRegister.Engine.Helpers;
using CashRegister.Engine.States;
using CashRegister.Entities;
using CashRegister.ServiceLog;
using CashRegister.ServiceLog.Events.CashRegister;
using CashRegister.Services.Interfaces;
using Core.AccessRights;
using Core.Configuration;
using Core.Multithreading;
using Core.Tools;
using Core.Types;

namespace CashRegister.Application
{
	/// <summary>
	/// Implements Application concept.
	/// </summary>
	class ApplicationImpl : BaseApplication
	{
		/// <summary>
		/// Cleared by ReturnFromState to end the innermost MainLoop. MainLoop sets it back to true
		/// on exit so that an enclosing loop keeps running. It is also what makes
		/// SetWorkingModeProvider refuse once Initialize has run.
		/// </summary>
		private bool working;
		/// <summary>
		/// Guards OnCashRegisterException against re-entry. An exception raised while a handler is
		/// already running is reported as needing a rethrow, and no second handler is called.
		/// </summary>
		private bool inErrorHandling;
		/// <summary>
		/// True while an event taken from the queue is being routed. LeaveWaitingForEvent
		/// interrupts the queue wait only when this is false.
		/// </summary>
		private bool eventHandling;
		/// <summary>
		/// SwitchSession enters or leaves training mode on cashier changes only when this says the
		/// application started in regular mode.
		/// </summary>
		private readonly TrainingModeOnApplicationStart _trainingModeOnApplicationStart;

		public enum TrainingModeOnApplicationStart
		{
			ApplicationStartedInRegularMode = 0,
			ApplicationStartedInTrainingMode = 1,
		}
		/// <summary>
		/// Payload of an "_AppLoopInvokeAsynch" event. HandleInternalEvents runs the delegate with
		/// these arguments on the main thread.
		/// </summary>
		private class AppLoopInvokeAsynchContext
		{
			public readonly Delegate Method;
			public readonly object[] Args;

			public AppLoopInvokeAsynchContext(Delegate method, object[] args)
			{
				Method = method;
				Args = args;
			}
		}

		/// <summary>
		/// Payload of an "_AppLoopInvoke" event. The main thread stores the delegate's result or
		/// exception here and then signals the waiting policy, so the blocked caller can read them.
		/// </summary>
		private class AppLoopInvokeContext : AppLoopInvokeAsynchContext
		{
			public object Result;
			public Exception Exception;
			public readonly IInvokeWaitingPolicy InvokeWaitingPolicy;

			public AppLoopInvokeContext(IInvokeWaitingPolicy policy, Delegate method, object[] args) :
				base(method, args)
			{
				InvokeWaitingPolicy = policy;
			}
		}

		/// <summary>
		/// Reports IsSco as false. It serves until SetWorkingModeProvider replaces it before start.
		/// </summary>
		private class DefaultWorkingModeProvider : IApplicationWorkingModeProvider
		{
			public  bool IsSco
			{
				get { return false; }
			}
		}

		/// <summary>
		/// Its StateStack is the application's state stack. It is null until Initialize and is
		/// replaced by SwitchSession.
		/// </summary>
		[NotNull] private Session session;
		/// <summary>
		/// A state queued to replace the top of the stack. ProcessNextState applies it at the start
		/// of the next step.
		/// </summary>
		[CanBeNull] private State nextState;
		[NotNull] private ISecurityExceptionHandler _securityExceptionHandler;

		[NotNull] private readonly EventObserverManager eventObserverManager;
		[CanBeNull] private IEventHandler displayEventHandler;

		[NotNull] private IApplicationWorkingModeProvider _workingModeProvider = new DefaultWorkingModeProvider();


		/// <summary>
		/// Event messages that HandleInternalEvents treats as invoke requests rather than as user
		/// events.
		/// </summary>
		private const string AppLoopInvokeEventSig = "_AppLoopInvoke";
		private const string AppLoopInvokeAsynchEventSig = "_AppLoopInvokeAsynch";

		/// <summary>
		/// Records only the training-mode flag. The session and the security handler stay null
		/// until Initialize, so the loop must not run before that.
		/// </summary>
		public ApplicationImpl(TrainingModeOnApplicationStart trainingModeOnApplicationStart)
		{
			this._trainingModeOnApplicationStart = trainingModeOnApplicationStart;
			nextState = null;

			eventObserverManager = EventObserverManager.Instance;
			session = null;
			_securityExceptionHandler = null;
		}

		/// <summary>
		/// Binds to the active session and takes device "Display0" as an extra event handler if it
		/// implements IEventHandler. It then pushes and initializes the first state; it does not
		/// start MainLoop itself.
		/// </summary>
		public void Initialize([NotNull] State initialState, [NotNull] ISecurityExceptionHandler securityExceptionHandler)
		{
			session = SessionManager.Instance.ActiveSession;
			var devDisplay = Devices.Instance["Display0"];

			if (devDisplay != null)
				displayEventHandler = devDisplay as IEventHandler;

			_securityExceptionHandler = securityExceptionHandler;

			// MainLoop runs only while this is true, and from now on SetWorkingModeProvider
			// throws.
			working = true;
			session.StateStack.Push(initialState);
			NotifyChangeState();
			InitializeState(initialState);
		}

		public override IApplicationWorkingModeProvider WorkingMode
		{
			get { return _workingModeProvider; }
		}

		/// <summary>
		/// Allowed only before Initialize sets working. After that it throws
		/// InvalidOperationException.
		/// </summary>
		public override void SetWorkingModeProvider(IApplicationWorkingModeProvider provider)
		{
			if (working)
			{
				throw new InvalidOperationException("Cannot replace WorkingModeProvider after application start");
			}
			_workingModeProvider = provider;
		}

		/// <summary>
		/// Changes the logged-in cashier on the main thread. A non-null cashier reuses that
		/// cashier's session or creates a new one. A null cashier logs the current one out on the
		/// fiscal spooler and installs a session without a cashier.
		/// </summary>
		protected override void SwitchSession(Cashier cashier)
		{
            Debug.Assert(Thread.CurrentThread == ThreadManager.Instance.MainThread, "[ApplicationImpl:SwitchSession]: SwitchSession cannot be called from other thread than main thread!");

			// The switch may queue WorkingState for the new session's stack, so a state still
			// pending from the old session is refused.
			if (nextState != null)
				throw new Exception("ApplicationImpl: Session switch error. (nextState != null)");

			// The old stack's top state loses focus before the session changes. The next step
			// gives focus to the new session's top.
			InternalNotifyStateLoosesFocusIfNecessary(GetTopActiveStateOrNull());

			var spooler = (IFSSpooler)Devices.Instance["FSSpooler"];
			if (cashier != null)
			{
				if (SessionManager.Instance.ActiveSession.Cashier == null)
				{
					spooler.LoginCashier(FiscalPrinterHelper.GetLoginData(cashier));
					// When no cashier was logged in, the cashier-less active session is disposed
					// after the spooler login.
					SessionManager.Instance.ActiveSession.Dispose();
				}
				else
				{
					ServiceLogger.Instance.Log(new CashierLogoutEvent(SessionManager.Instance.ActiveSession.Cashier, SessionManager.Instance.ActiveSession.Guid));
					// With PrintLoginOnCashierSwapInLockedState set, a different cashier gets a
					// spooler logout of the previous cashier and a login of the new one. The same
					// cashier gets neither.
					if (Config.Root["Parameters"]["PrintLoginOnCashierSwapInLockedState"].GetBool() && !SessionManager.Instance.ActiveSession.Cashier.Equals(cashier))
					{
						spooler.LogoutCashier(FiscalPrinterHelper.GetLoginData(SessionManager.Instance.ActiveSession.Cashier));
						spooler.LoginCashier(FiscalPrinterHelper.GetLoginData(cashier));
					}
				}

				// czy sesja juz istniala
				bool sessionIstniala = SessionManager.Instance.HasSession(cashier);

				session = SessionManager.Instance.GetOrCreateSession(cashier);

				// An existing session keeps its own stack, and its top state is told it is active
				// after the switch. A new session gets WorkingState queued, and the next step
				// pushes it.
				if (sessionIstniala) // obsluga tej sesji nas nie interesuje
				{
					// musimy wykonac notyfikacje ze sesja pozostaje w tle
					var stan = session.StateStack.Peek();
					NotifyStateActivationAfterSwitchSession(stan);
				}
				else
				{
					// uruchom nextState typu WorkingState
					nextState = StateFactory.Instance.Create("WorkingState");
				}

				ServiceLogger.Instance.Log(new CashierLoginEvent(cashier, session.Guid));
				if (_trainingModeOnApplicationStart == TrainingModeOnApplicationStart.ApplicationStartedInRegularMode
					&& CashierIsTrainingModeCashier(cashier))
				{
					RootContainer.Resolve<ITrainingModeSetter>().EnterTrainingMode();
				}

				// The session becomes active only after the login is logged and training mode is
				// decided.
				SessionManager.Instance.ActiveSession = session;

			}
			else
			{
				ServiceLogger.Instance.Log(new CashierLogoutEvent(SessionManager.Instance.ActiveSession.Cashier, SessionManager.Instance.ActiveSession.Guid));
				spooler.LogoutCashier(FiscalPrinterHelper.GetLoginData(SessionManager.Instance.ActiveSession.Cashier));
				session = new Session(null);

				SessionManager.Instance.ActiveSession = session;
				// Training mode is left only if it was entered after a start in regular mode.
				if (_trainingModeOnApplicationStart == TrainingModeOnApplicationStart.ApplicationStartedInRegularMode 
					&& TrainingModeHelper.IsInTrainingMode)
				{
					RootContainer.Resolve<ITrainingModeSetter>().ExitTrainingMode();
				}
			}
		}

		/// <summary>
		/// Replaces the current non-modal state by only setting nextState and waking an idle queue.
		/// The swap happens in ProcessNextState at the start of the next step.
		/// </summary>
		protected override void ExitToState(State state)
		{
			Debug.Assert(state != null, "[ApplicationImpl:ExitToState]: state cannot be null!");
			Debug.Assert(session.StateStack.Count <= 1, "[ApplicationImpl:ExitToState]: ExitToState cannot be called from modal state!");
			Debug.Assert(Thread.CurrentThread == ThreadManager.Instance.MainThread, "[ApplicationImpl:ExitToState]: ExitToState cannot be called from other thread than main thread!");

			nextState = state;
			LeaveWaitingForEvent();
		}

		/// <summary>
		/// Runs a modal state synchronously: it pushes and initializes the state, then runs a
		/// nested MainLoop. That loop returns when ReturnFromState clears working or when
		/// ThreadManager stops. A nextState pending in the caller is set aside and restored in
		/// finally, so it is applied after the child returns.
		/// </summary>
		public override void CallState(State state)
		{
			Debug.Assert(state != null, "[ApplicationImpl:CallState]: state cannot be null!");
			Debug.Assert(session != null, "[ApplicationImpl:CallState]: Cannot call CallState without session object!");
			Debug.Assert(Thread.CurrentThread == ThreadManager.Instance.MainThread, "[ApplicationImpl:CallState]: ExitToState cannot be called from other thread than main thread!");

			var oldNextState = nextState;

			try
			{
				InternalNotifyStateLoosesFocusIfNecessary(GetTopActiveStateOrNull());
				// Cleared so that the nested loop's ProcessNextState does not replace the modal
				// state just pushed.
				nextState = null;
				session.StateStack.Push(state);
				NotifyChangeState();
				TestDebugLogFacade.Log("InitState: {0}", state.Name);

				InitializeState(state);

				CheckStateStackSize();
				MainLoop();
			}
			finally
			{
				nextState = oldNextState;
			}
		}

		protected override State GetCurrentState()
		{
			return session.StateStack.Peek();
		}

		/// <summary>
		/// Pops and deinitializes the top state and tells the newly exposed parent that its modal
		/// child closed. It then clears working so the innermost MainLoop ends after the current
		/// step, and wakes the queue if it is blocked.
		/// </summary>
		protected override void ReturnFromState()
		{
            Debug.Assert(Thread.CurrentThread == ThreadManager.Instance.MainThread, "[ApplicationImpl:ReturnFromState]: ExitToState cannot be called from other thread than main thread!");

            var endingState = session.StateStack.Pop();
			InternalNotifyStateLoosesFocusIfNecessary(endingState);
			base.DeinitializeState(endingState);

			if (session.StateStack.Count > 0)
			{
				var state = session.StateStack.Peek();
				NotifyClosingChildModalState(state);
			}

			working = false;
			LeaveWaitingForEvent();
		}

		/// <summary>
		/// Steps until working is cleared or ThreadManager stops. For example, state A handles an
		/// event and calls CallState(B), which starts a nested loop. When B calls ReturnFromState,
		/// this loop exits, working becomes true again and A's handler continues with eventHandling
		/// restored to true.
		/// </summary>
		public void MainLoop()
		{
			var oldEventHandling = eventHandling;
			eventHandling = false;
			try
			{
				while (working && ThreadManager.Instance.IsRunning)
				{
				    DoStep();
				}
				working = true;
			}
			finally
			{
				eventHandling = oldEventHandling;
			}
		}

		/// <summary>
		/// On the main thread it runs the delegate directly. Elsewhere it posts an "_AppLoopInvoke"
		/// event and blocks on the policy until the main thread signals completion. A
		/// TargetInvocationException, which is what DynamicInvoke wraps errors in, is rethrown as
		/// is; any other stored exception is wrapped in a new Exception.
		/// </summary>
		public override object Invoke(IInvokeWaitingPolicy policy, Delegate method, params object[] args)
		{
			if (Thread.CurrentThread == ThreadManager.Instance.MainThread)
			{
				// WARNING: This can lead to dead-lock.
				// Currently there is no solution for this (if this happen.)
				// InvokeRequired is better in that case.
				return method.DynamicInvoke(args);
			}
			AppLoopInvokeContext context;
			// Callers from other threads that lock the same stack object are serialized, so one
			// request at a time is posted and awaited.
			lock (session.StateStack)
			{
				context = new AppLoopInvokeContext(policy, method, args);
				EventQueue.Instance.PutEvent(new Event(AppLoopInvokeEventSig, context));
				context.InvokeWaitingPolicy.WaitForEndOfExecution();
			}
			if (context.Exception != null)
			{
				var tie = context.Exception as TargetInvocationException;
				if (tie != null)
				{
					throw tie;
				}
				throw new Exception("Application.Invoke Exception!", context.Exception);
			}
			return context.Result;
		}

		/// <summary>
		/// Posts the request and returns at once. The result is discarded, and a delegate exception
		/// surfaces on the main thread inside DoStep.
		/// </summary>
		public override void InvokeAsynch(Delegate method, params object[] args)
		{
			var context = new AppLoopInvokeAsynchContext(method, args);
			EventQueue.Instance.PutEvent(new Event(AppLoopInvokeAsynchEventSig, context));
		}

		/// <summary>
		/// If OnCashRegisterException returns true, the exception is logged as critical and
		/// rethrown out of MainLoop. Otherwise the loop goes on with the next step.
		/// </summary>
		protected override void DoStep()
		{
			try
			{
				DoStepWithoutCatch();
			}
			catch (Exception e)
			{
				if(OnCashRegisterException(e))
				{
					ServiceLogger.Instance.Log(new CashRegisterCriticalErrorEvent(e, ApplicationInstanceGuid));
					throw;
				}
			}
		}

		/// <summary>
		/// One loop iteration: apply the pending state change, align ActiveState, wait for one
		/// event and route it. A SecurityException goes to the handler passed to Initialize instead
		/// of escaping.
		/// </summary>
		private void DoStepWithoutCatch()
		{
			try
			{

				ProcessNextState();

				// ActiveState is set to the stack top whenever the two differ, and to null when
				// the stack is empty.
				if (ActiveState == null)
				{
					if (session.StateStack.Count > 0)
						SetActiveState(session.StateStack.Peek());
				}
				else
				{
					if (session.StateStack.Count > 0)
					{
						if (ActiveState != session.StateStack.Peek())
							SetActiveState(session.StateStack.Peek());
					}
					else
					{
						SetActiveState(null);
					}
				}

				eventObserverManager.NotifyOnBeforeGetEvent();
				

				try
				{
					// Focus is announced only when the top state changes. Repeated steps on the
					// same state send no new notification.
					InternalNotifyStateReceivesFocusIfNecessary(GetTopActiveStateOrNull());
					Event e;

				    // Blocks until an event arrives. LeaveGetEvent breaks the wait with
				    // EventQueueLeavingException, caught below, so the loop re-checks working and
				    // nextState.
				    e = EventQueue.Instance.GetEvent();

				    eventHandling = true;
					e.LogEvent();
					eventObserverManager.NotifyOnGetEventObservers(e);

					// to musi byc tutaj, to hack dla test runnera
					bool handled = HandleInternalEvents(e);
					// The display device sees only events the internal handlers did not take. The
					// first stage that returns true ends routing.
					if (!handled && displayEventHandler != null)
						handled = displayEventHandler.Handle(e);

					// jesli nie obsluzone to do dispatchera
					if (!handled)
					{
						var state = session.StateStack.Peek();
						handled = DispatchEvent(state, e);
					}

					if (!handled)
					{
						var state = session.StateStack.Peek();
						// If the state's unhandled-event hook also declines, the event goes to
						// UnmatchedEventsDispatcher as a last resort.
						if (!NotifyUnhandledEvent(state, e))
							UnmatchedEventsDispatcher.Instance.DispatchEvent(e);
					}
				}
				catch (EventQueueLeavingException)
				{
					// przerwanie petli GetEvent w EventQueue
				}
				finally
				{
					// Also reset when a handler throws.
					eventHandling = false;
				}


			}
			catch (SecurityException ex)
			{
				var securityExceptionHandler = _securityExceptionHandler;
				securityExceptionHandler.HandleSecurityException(ex);
			}
		}
		
		/// <summary>
		/// Created once per process and attached to critical-error log entries.
		/// </summary>
		[NotNull]
		private static readonly string applicationInstanceGuid = GUIDTools.NewGUID();

		public override string ApplicationInstanceGuid
		{
			get { return applicationInstanceGuid; }
		}

		/// <summary>
		/// Loops because initializing a state may set nextState again. For example, stack [Login]
		/// with nextState Working gives [Working]; if Working's initialization queues another
		/// state, that state replaces it in the same call.
		/// </summary>
		private void ProcessNextState()
		{
			while (nextState != null)
			{
				var state = nextState;
				nextState = null;
				if (session.StateStack.Count > 0)
				{
					var endingState = session.StateStack.Peek();

					try
					{
						InternalNotifyStateLoosesFocusIfNecessary(endingState);
						DeinitializeState(endingState);
					}
					finally
					{
						// The pop sits in finally so the old state leaves the stack even if its
						// deinitialization throws.
						session.StateStack.Pop();
					}
				}

				session.StateStack.Push(state);

				NotifyChangeState();
				TestDebugLogFacade.Log("InitState: {0}", state.Name);
				InitializeState(state);

				CheckStateStackSize();
			}
		}

		/// <summary>
		/// Returns true for both invoke messages, even when their data is null. For a synchronous
		/// invoke, the exception is stored rather than thrown and the waiting thread is always
		/// signalled. An asynchronous delegate's exception propagates to DoStep.
		/// </summary>
		private static bool HandleInternalEvents(Event e)
		{
			var result = false;
			switch (e.Message)
			{
				case AppLoopInvokeEventSig:
					var context = (AppLoopInvokeContext)e.Data;
					if (context != null)
					{
						try
						{
							context.Result = context.Method.DynamicInvoke(context.Args);
						}
						catch (Exception exc)
						{
							context.Exception = exc;
						}
						context.InvokeWaitingPolicy.NotifyEndOfExecution();
					}
					result = true;
					break;
				case AppLoopInvokeAsynchEventSig:
					var inAsyncContext = (AppLoopInvokeAsynchContext)e.Data;
					if (inAsyncContext != null)
					{
						inAsyncContext.Method.DynamicInvoke(inAsyncContext.Args);
					}
					result = true;
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns whether the caller must rethrow, which is true unless a handler registered for
		/// this exception sets handled to true and rethrow to false. For example,
		/// OnProgramRestartException sets handled to true and rethrow to false, which makes this
		/// return false. With no handler, or on re-entry, it returns true.
		/// </summary>
		private bool OnCashRegisterException([NotNull] Exception ex)
		{
			bool rethrow = true;

			if (!inErrorHandling)
			{
				inErrorHandling = true;
				bool rethrownew = true;
				bool handled = false;

				var handler = ExceptionHandlersManager.Instance.GetHandlerForException(ex);

				if (handler != null)
				{
					IStateProxy stateProxy = null;

					// The handler gets a proxy for the top state, or null if the stack is empty.
					if (session.StateStack.Count > 0)
						stateProxy = new StateProxy(session.StateStack.Peek());

					// Handler should handle exception.
					// It should catch normal exceptions (like error code) in proper for it way.
					// It can rethrow (recoverable) exceptions.
					// It can rethrow unrecoverable exceptions if it want.
					try
					{
						// The handler may throw or run a nested modal loop; the finally clears the
						// guard so later exceptions reach handlers again.
						handler(this, stateProxy, ex, ref rethrownew, ref handled);
					}
					finally
					{
						inErrorHandling = false;
					}
				}

				inErrorHandling = false;
				if (handled && !rethrownew)
					rethrow = false;
			}
			return rethrow;
		}

		/// <summary>
		/// Only logs: above 30 states it writes the size, the cashier and each state's name. The
		/// stack itself is not limited.
		/// </summary>
		private void CheckStateStackSize()
		{
			if (session.StateStack.Count > 30)
			{
				Log.Instance.LogDebug("StateStack size = " + session.StateStack.Count + " for cashier " + session.Cashier + ". Stack:");
				foreach (State state in session.StateStack)
					Log.Instance.LogDebug(" " + state.Name);
			}
		}

		/// <summary>
		/// Calls to this exist only in DEBUG builds. It raises "ChangeState" with the top state, or
		/// with null if reading the top throws.
		/// </summary>
		[Conditional("DEBUG")]
		private void NotifyChangeState()
		{
			State state = null;
			try
			{
				state = GetCurrentState();
			}
			catch (Exception)
			{
			}

			EventManager.Instance.InvokeEvent("ChangeState", state);
		}

		/// <summary>
		/// Breaks a blocked GetEvent only when no event is being routed. During routing, the loop
		/// checks its flags after the handler returns.
		/// </summary>
		private void LeaveWaitingForEvent()
		{
			if (!eventHandling)
				EventQueue.Instance.LeaveGetEvent();
		}


        private static bool CashierIsTrainingModeCashier([NotNull] Cashier cashier)
        {
            return false;
        }

	    [CanBeNull]
		private State GetTopActiveStateOrNull()
		{
 		    return session.StateStack.Count > 0 ? session.StateStack.Peek() : null;
		}

		[CanBeNull] private State _lastStateReceivingFocus;

		/// <summary>
		/// Only the state that last received focus can lose it, so repeated calls do not send the
		/// notification twice.
		/// </summary>
		private void InternalNotifyStateLoosesFocusIfNecessary([CanBeNull] State state)
		{
			if (ReferenceEquals(_lastStateReceivingFocus, state))
			{
				// stan stracił focus
				_lastStateReceivingFocus = null;
				if (state != null)
					NotifyStateLoosesFocus(state);
			}
		}

		/// <summary>
		/// Notifies only when the top state differs from the last focused one. A null state clears
		/// the record without any notification.
		/// </summary>
		private void InternalNotifyStateReceivesFocusIfNecessary([CanBeNull] State state)
		{
			if (!ReferenceEquals(_lastStateReceivingFocus, state))
			{
				// stan zyskuje focus
				_lastStateReceivingFocus = state;
				if (state != null)
					NotifyStateReceivesFocus(state);
			}
		}
	}
}
