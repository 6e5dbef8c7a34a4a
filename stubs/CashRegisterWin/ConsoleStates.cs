/*
 * Stand-in for the states (screens and their logic) of the CashRegisterWin POS program, which are
 * not in the repository. They work on the console: each event is one input line, its first word
 * the message and the rest the data.
 *   LockedState (nobody or a locked cashier): login <login> <name>
 *   WorkingState: item <name> <price>, lock (modal LockedState), logout, fail <text>
 *   ModalErrorState: shows the error it is called with; ok returns
 */
using System;
using CashRegister.Engine.Events;
using CashRegister.Engine.States;
using CashRegister.Entities;

namespace CashRegisterWin.StandIn
{
	public static class ConsoleStates
	{
		public static void Register()
		{
			StateFactory.Instance.Register("LockedState", (form, args) => new LockedState());
			StateFactory.Instance.Register("WorkingState", (form, args) => new WorkingState());
			StateFactory.Instance.Register("ModalErrorState", (form, args) => new ModalErrorState(form, args));
		}

		internal static string Word(Event e, int index)
		{
			var words = ((string)e.Data ?? "").Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			return index < words.Length ? words[index] : null;
		}
	}

	public class LockedState : State
	{
		public LockedState() : base("LockedState")
		{
		}

		protected override void ReceivesFocus()
		{
			Console.WriteLine("[locked] login <login> <name>");
		}

		protected override bool HandleEvent(Event e)
		{
			switch (e.Message)
			{
				case "login":
					SwitchSession(new Cashier(ConsoleStates.Word(e, 0), ConsoleStates.Word(e, 1) ?? ConsoleStates.Word(e, 0)));
					// The same cashier coming back finds this state on top of his session: unlock.
					var stack = SessionManager.Instance.ActiveSession.StateStack;
					if (stack.Count > 0 && stack.Peek() == this)
						ReturnFromState();
					return true;
			}
			return false;
		}
	}

	public class WorkingState : State
	{
		private decimal total;

		public WorkingState() : base("WorkingState")
		{
		}

		protected override void ReceivesFocus()
		{
			Console.WriteLine("[working] item <name> <price> | lock | logout | fail <text>");
		}

		protected override void ActivationAfterSwitchSession()
		{
			Console.WriteLine("[working] session resumed, total {0}", total);
		}

		protected override void ClosingChildModalState()
		{
			Console.WriteLine("[working] back from the modal state");
		}

		protected override bool HandleEvent(Event e)
		{
			switch (e.Message)
			{
				case "item":
					total += decimal.Parse(ConsoleStates.Word(e, 1), System.Globalization.CultureInfo.InvariantCulture);
					Console.WriteLine("{0} {1}, total {2}", ConsoleStates.Word(e, 0), ConsoleStates.Word(e, 1), total);
					return true;
				case "lock":
					CallState(new LockedState());
					return true;
				case "logout":
					SwitchSession(null);
					ExitToState(new LockedState());
					return true;
				case "fail":
					throw new InvalidOperationException(ConsoleStates.Word(e, 0) ?? "failure");
			}
			return false;
		}
	}

	public class ModalErrorState : State
	{
		private readonly string form;
		private readonly object[] args;

		public ModalErrorState(string form, object[] args) : base("ModalErrorState")
		{
			this.form = form;
			this.args = args;
		}

		protected override void Initialize()
		{
			Console.WriteLine("[{0}] {1}; ok", form, string.Join(": ", args));
		}

		protected override bool HandleEvent(Event e)
		{
			if (e.Message != "ok")
				return false;
			ReturnFromState();
			return true;
		}
	}
}
