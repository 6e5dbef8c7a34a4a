/*
 * Handles one event type, receiving callbacks that mark the caller busy and idle.
 */
using System;
using SelfCheckout.Engine.Events;

namespace SelfCheckout.Engine.Interfaces
{
	public interface IEventHandler
	{
		void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction);
		Type EventType { get; }
	}
}
