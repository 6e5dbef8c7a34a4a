/*
 * Forwards each security exception passed by the application loop unchanged to
 * SecurityHelper.HandleException.
 */
using Core.AccessRights;
using CashRegister.Engine.Base;

namespace CashRegister.Application
{
	class DefaultSecurityExceptionHandler : ISecurityExceptionHandler
	{
		#region ISecurityExceptionHandler Members

		public void HandleSecurityException(SecurityException exception)
		{
			SecurityHelper.HandleException(exception);
		}

		#endregion
	}
}
