/*
 * Immutable basket entry: a PLU, a quantity and a security weight, all fixed when it is
 * constructed.
 */
using Core.Types;


namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
	public class SecurityScaleBasketItem
	{
		public string Plu { get; }
		public Decimal3 Quantity { get; }
		public int SecurityWeight { get; }


		public SecurityScaleBasketItem(string plu, Decimal3 quantity, int securityWeight)
		{
			Plu = plu;
			Quantity = quantity;
			SecurityWeight = securityWeight;
		}
	}
}
