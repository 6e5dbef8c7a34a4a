using System;
using CashRegister.Engine.Events;
using CashRegister.Engine.States;
using CashRegister.Entities;

namespace CashRegister.Engine.Base
{
	/// <summary>
	/// The application concept: a main loop that runs the states of the active session. The loop, the
	/// session switch and the state changes are the implementation's; the state notifications are
	/// passed on to the states here.
	/// </summary>
	public abstract class BaseApplication
	{
		public enum ReturnCodes
		{
			Exit,
			Update,
			ApplicationRestart,
			OSRestart,
			EmergencyOSRestart,
		}

		protected BaseApplication()
		{
			Application.Instance = this;
		}

		/// <summary>
		/// What the program returns to its launcher when it ends.
		/// </summary>
		public ReturnCodes ReturnCode { get; set; }

		/// <summary>
		/// The state the loop last synced with the top of the state stack.
		/// </summary>
		public State ActiveState { get; private set; }

		public abstract IApplicationWorkingModeProvider WorkingMode { get; }

		public abstract void SetWorkingModeProvider(IApplicationWorkingModeProvider provider);

		public abstract string ApplicationInstanceGuid { get; }

		protected abstract void SwitchSession(Cashier cashier);

		protected abstract void ExitToState(State state);

		public abstract void CallState(State state);

		protected abstract State GetCurrentState();

		protected abstract void ReturnFromState();

		public abstract object Invoke(IInvokeWaitingPolicy policy, Delegate method, params object[] args);

		public abstract void InvokeAsynch(Delegate method, params object[] args);

		protected abstract void DoStep();

		/// <summary>
		/// Calls modally the state registered under stateName, showing the given form with the given arguments.
		/// </summary>
		public void CallState(string stateName, string formName, object[] args)
		{
			CallState(StateFactory.Instance.Create(stateName, formName, args));
		}

		protected void SetActiveState(State state)
		{
			ActiveState = state;
		}

		protected void InitializeState(State state)
		{
			state.Initialize();
		}

		protected void DeinitializeState(State state)
		{
			state.Deinitialize();
		}

		protected void NotifyStateLoosesFocus(State state)
		{
			state.LoosesFocus();
		}

		protected void NotifyStateReceivesFocus(State state)
		{
			state.ReceivesFocus();
		}

		protected void NotifyClosingChildModalState(State state)
		{
			state.ClosingChildModalState();
		}

		protected void NotifyStateActivationAfterSwitchSession(State state)
		{
			state.ActivationAfterSwitchSession();
		}

		protected bool DispatchEvent(State state, Event e)
		{
			return state.HandleEvent(e);
		}

		protected bool NotifyUnhandledEvent(State state, Event e)
		{
			return state.HandleUnhandledEvent(e);
		}

		// The state changes a state asks for (see State).
		internal void StateExitToState(State state)
		{
			ExitToState(state);
		}

		internal void StateReturnFromState()
		{
			ReturnFromState();
		}

		internal void StateSwitchSession(Cashier cashier)
		{
			SwitchSession(cashier);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The running application (the last one created).
		/// </summary>
		public static BaseApplication Instance { get; internal set; }
	}
}
