using CashRegister.Engine.Base;
using CashRegister.Engine.Events;
using CashRegister.Entities;

namespace CashRegister.Engine.States
{
	/// <summary>
	/// A state of the application: it handles the events that reach it while it is on top of the
	/// session's state stack, and asks the application for state changes.
	/// </summary>
	public abstract class State
	{
		protected State(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		protected internal virtual void Initialize()
		{
		}

		protected internal virtual void Deinitialize()
		{
		}

		protected internal virtual void ReceivesFocus()
		{
		}

		protected internal virtual void LoosesFocus()
		{
		}

		protected internal virtual void ClosingChildModalState()
		{
		}

		protected internal virtual void ActivationAfterSwitchSession()
		{
		}

		/// <returns>true when the event was handled</returns>
		protected internal virtual bool HandleEvent(Event e)
		{
			return false;
		}

		/// <summary>
		/// Last chance for an event nobody handled; false passes it to the UnmatchedEventsDispatcher.
		/// </summary>
		protected internal virtual bool HandleUnhandledEvent(Event e)
		{
			return false;
		}

		/// <summary>
		/// Replaces this state with the given one on the next loop step.
		/// </summary>
		protected void ExitToState(State state)
		{
			Application.Instance.StateExitToState(state);
		}

		/// <summary>
		/// Runs the given state modally; returns when it calls ReturnFromState.
		/// </summary>
		protected void CallState(State state)
		{
			Application.Instance.CallState(state);
		}

		protected void ReturnFromState()
		{
			Application.Instance.StateReturnFromState();
		}

		/// <summary>
		/// Logs the cashier in (null: logs the current one out).
		/// </summary>
		protected void SwitchSession(Cashier cashier)
		{
			Application.Instance.StateSwitchSession(cashier);
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public interface IStateProxy
	{
	}

	/// <summary>
	/// What an exception handler gets to know of the state that was active.
	/// </summary>
	public class StateProxy : IStateProxy
	{
		public StateProxy(State state)
		{
		}
	}
}
