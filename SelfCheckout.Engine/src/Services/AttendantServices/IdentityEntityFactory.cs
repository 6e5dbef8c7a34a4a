/*
 * Builds a cash register identity for a shop and register with no operator set.
 */
using System;
using SelfCheckout.CashRegister.Entities.PosAction;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public static class IdentityEntityFactory
	{
		public static Identity GetIdentity(string cashRegisterNumber, string shopNumber)
		{
			int posNo;
			try
			{
				// Non-numeric text falls back to 0 below, and null also gives 0. A number outside
				// the Int32 range raises OverflowException to the caller.
				posNo = Convert.ToInt32(cashRegisterNumber);
			}
			catch (FormatException)
			{
				posNo = 0;
			}

			return new Identity
			{
				SiteId = shopNumber,
				PosNumber = posNo,
				PosOperatorNumber = 0,
				PosOperatorId = null
			};
		}
	}
}
