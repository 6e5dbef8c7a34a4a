/*
 * Service log entries for cashier login, logout and critical errors; each keeps the values it was
 * built with and formats them into one line through ToString.
 */
using System;
using CashRegister.Entities;

namespace CashRegister.ServiceLog.Events.CashRegister
{
	public class CashierLoginEvent : ServiceLogEvent
	{
		public CashierLoginEvent(Cashier cashier, Guid sessionGuid)
		{
			Cashier = cashier;
			SessionGuid = sessionGuid;
		}

		public Cashier Cashier { get; private set; }

		public Guid SessionGuid { get; private set; }

		public override string ToString()
		{
			// The cashier is formatted by its own ToString as "Name (Login)"; a null cashier
			// leaves that field empty.
			return string.Format("Cashier login: {0}, session {1}", Cashier, SessionGuid);
		}
	}

	public class CashierLogoutEvent : ServiceLogEvent
	{
		public CashierLogoutEvent(Cashier cashier, Guid sessionGuid)
		{
			Cashier = cashier;
			SessionGuid = sessionGuid;
		}

		public Cashier Cashier { get; private set; }

		public Guid SessionGuid { get; private set; }

		public override string ToString()
		{
			return string.Format("Cashier logout: {0}, session {1}", Cashier, SessionGuid);
		}
	}

	public class CashRegisterCriticalErrorEvent : ServiceLogEvent
	{
		public CashRegisterCriticalErrorEvent(Exception exception, string applicationInstanceGuid)
		{
			Exception = exception;
			ApplicationInstanceGuid = applicationInstanceGuid;
		}

		public Exception Exception { get; private set; }

		public string ApplicationInstanceGuid { get; private set; }

		public override string ToString()
		{
			// The exception is formatted by its ToString, which includes its type, message and
			// stack trace.
			return string.Format("Critical error in application {0}: {1}", ApplicationInstanceGuid, Exception);
		}
	}
}
