namespace SelfCheckout.Drivers.Scales.Entities
{
	/// <summary>
	/// Settings of a scale read over Modbus RTU.
	/// </summary>
	public class ModbusScaleSettings : ScaleSettings
	{
		/// <summary>
		/// Modbus slave address of the scale.
		/// </summary>
		public byte DeviceNumber { get; set; } = 1;
	}
}
