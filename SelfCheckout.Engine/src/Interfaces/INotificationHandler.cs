/*
 * Handles notifications of the type NotificationType reports, without busy callbacks.
 */
using System;

namespace SelfCheckout.Engine.Interfaces
{
	public interface INotificationHandler
	{
		void Handle(INotification notificationToHandle);
		Type NotificationType { get; }
	}
}
