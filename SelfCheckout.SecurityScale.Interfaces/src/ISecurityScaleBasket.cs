/*
 * Tracks the weight that belongs to the basket. Entries are keyed by PLU and quantity, and a
 * separate running total holds weight that belongs to no item. Add and Remove take the same three
 * arguments.
 */
using System.Collections.Generic;
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces.Entities;


namespace SelfCheckout.SecurityScale.Interfaces
{
	public interface ISecurityScaleBasket
	{
		int Weight { get; }
		int UnrelatedWeight { get; }
    IReadOnlyList<SecurityScaleBasketItem> GetBasketItems(string plu, Decimal3 quantity);
    void AddUnrelatedWeight(int weight);
		void Add(string plu, Decimal3 quantity, int weight);
		void Remove(string plu, Decimal3 quantity, int weight);
	}
}
