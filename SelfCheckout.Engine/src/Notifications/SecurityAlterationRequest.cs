/*
 * Wraps a requested SecurityLevel as a notification named after its own class.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
	public class SecurityAlterationRequest : INotification
	{
		public SecurityAlterationRequest(SecurityLevel securityLevel)
		{
			SecurityLevel = securityLevel;
		}

		public SecurityLevel SecurityLevel { get; }

		public string NotificationName => nameof(SecurityAlterationRequest);

		/// <summary>
		/// The level follows the fixed prefix in its string form.
		/// </summary>
		public string AdditionalLogInfo => $"Security level {SecurityLevel}";
	}
}
