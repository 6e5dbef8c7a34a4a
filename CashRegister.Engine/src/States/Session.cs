using System;
using System.Collections.Generic;
using CashRegister.Entities;
using Core.Types;

namespace CashRegister.Engine.States
{
	/// <summary>
	/// The work of one cashier (or of nobody, when Cashier is null): its own stack of states.
	/// </summary>
	public class Session : IDisposable
	{
		public Session(Cashier cashier)
		{
			Cashier = cashier;
			Guid = Guid.NewGuid();
			StateStack = new Stack<State>();
		}

		public Cashier Cashier { get; private set; }

		public Guid Guid { get; private set; }

		public Stack<State> StateStack { get; private set; }

		public void Dispose()
		{
			SessionManager.Instance.Remove(this);
			StateStack.Clear();
		}
	}

	/// <summary>
	/// Keeps a session per cashier, so a cashier logging in again resumes where he left off.
	/// </summary>
	public class SessionManager : Singleton<SessionManager>
	{
		private readonly Dictionary<Cashier, Session> sessions = new Dictionary<Cashier, Session>();

		private SessionManager()
		{
			ActiveSession = new Session(null);
		}

		public Session ActiveSession { get; set; }

		public bool HasSession(Cashier cashier)
		{
			lock (sessions)
				return sessions.ContainsKey(cashier);
		}

		public Session GetOrCreateSession(Cashier cashier)
		{
			lock (sessions)
			{
				Session session;
				if (!sessions.TryGetValue(cashier, out session))
				{
					session = new Session(cashier);
					sessions.Add(cashier, session);
				}
				return session;
			}
		}

		internal void Remove(Session session)
		{
			lock (sessions)
			{
				Session kept;
				if (session.Cashier != null && sessions.TryGetValue(session.Cashier, out kept) && kept == session)
					sessions.Remove(session.Cashier);
			}
		}
	}

	/// <summary>
	/// Creates states by name; the program registers a creator for each state it has.
	/// </summary>
	public class StateFactory : Singleton<StateFactory>
	{
		private readonly Dictionary<string, Func<string, object[], State>> creators = new Dictionary<string, Func<string, object[], State>>();

		private StateFactory()
		{
		}

		/// <param name="creator">gets the form name and the arguments the state is called with</param>
		public void Register(string stateName, Func<string, object[], State> creator)
		{
			lock (creators)
				creators[stateName] = creator;
		}

		public State Create(string stateName)
		{
			return Create(stateName, null, null);
		}

		public State Create(string stateName, string formName, object[] args)
		{
			Func<string, object[], State> creator;
			lock (creators)
			{
				if (!creators.TryGetValue(stateName, out creator))
					throw new ArgumentException("Unknown state: " + stateName, "stateName");
			}
			return creator(formName, args);
		}
	}
}
