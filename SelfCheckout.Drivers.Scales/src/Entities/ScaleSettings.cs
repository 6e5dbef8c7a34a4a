namespace SelfCheckout.Drivers.Scales.Entities
{
	/// <summary>
	/// Settings of a customer or security scale read by the scale communication controller.
	/// </summary>
	public class ScaleSettings
	{
		/// <summary>
		/// Time in milliseconds within which a stable weight must come.
		/// </summary>
		public int WeighingTimeout { get; set; } = 2000;
	}
}
