/*
 * One recorded weight of an item, with its quantity, a frequency counter and the time of its last
 * update. The copy constructor copies each of the four fields into a new instance.
 */
using System;
using Core.Types;


namespace SelfCheckout.SecurityScale.Interfaces.Entities
{
	public class SecurityScaleItemWeight
	{
		public int Value { get; set; }
		public Decimal3 Quantity { get; set; }
		public int FrequencyCounter { get; set; }
		public DateTime UpdateTime { get; set; }


		public SecurityScaleItemWeight() { }


		public SecurityScaleItemWeight(SecurityScaleItemWeight source)
		{
			Value = source.Value;
			Quantity = source.Quantity;
			FrequencyCounter = source.FrequencyCounter;
			UpdateTime = source.UpdateTime;
		}
	}
}
