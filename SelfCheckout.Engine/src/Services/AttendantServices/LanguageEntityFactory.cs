/*
 * Returns a language entity with fixed values.
 */
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public static class LanguageEntityFactory
	{
		public static Language Create()
		{
			// Cashier and client languages are both hard-coded to "pl".
			return new Language
			{
				CashierLanguage = "pl",
				ClientLanguage = "pl"
			};
		}
	}
}
