namespace SelfCheckout.Drivers.Scales.Entities
{
	/// <summary>
	/// Modbus holding register addresses of the weighing control unit; each name carries its address.
	/// </summary>
	public static class ModbusRegisterNumberControl
	{
		public const ushort Adr1_0x000_state_v1 = 0x000;

		public const ushort Adr7_0x006_intNetWeight_v1 = 0x006;

		public const ushort Adr4_0x0B0_tareCommand = 0x0B0;
	}
}
