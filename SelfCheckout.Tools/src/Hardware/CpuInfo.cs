/*
 * Reads the processor name from the first Win32_Processor instance WMI returns.
 */
namespace SelfCheckout.Tools.Hardware
{
	public class CpuInfo : HardwareInfo
	{
		public string Name
		{
			get { return GetAttribute("Name"); }
		}

		public CpuInfo() : base("Win32_Processor")
		{
		}
	}
}
