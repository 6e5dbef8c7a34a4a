using Core.Types;

namespace CashRegister.Drivers.Interfaces
{
	/// <summary>
	/// Data a price-computing scale shows for the article being weighed.
	/// </summary>
	public class ScaleInputData
	{
		public Decimal2 Price { get; set; }

		public string Name { get; set; }
	}
}
