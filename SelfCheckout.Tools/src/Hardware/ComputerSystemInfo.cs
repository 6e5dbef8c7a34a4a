/*
 * Reads machine-wide details from the WMI Win32_ComputerSystem class through the base class,
 * running one query per property read and returning an empty string when nothing comes back.
 */
namespace SelfCheckout.Tools.Hardware
{
	public class ComputerSystemInfo : HardwareInfo
	{
		public string Domain
		{
			get { return GetAttribute("Domain"); }
		}

		public string Manufacturer
		{
			get { return GetAttribute("Manufacturer"); }
		}

		public string Model
		{
			get { return GetAttribute("Model"); }
		}

		public string Name
		{
			get { return GetAttribute("Name"); }
		}

		public string PrimaryOwnerName
		{
			get { return GetAttribute("PrimaryOwnerName"); }
		}

		/// <summary>
		/// The byte count comes back as text, not as a number.
		/// </summary>
		public string TotalPhysicalMemory
		{
			get { return GetAttribute("TotalPhysicalMemory"); }
		}

		public ComputerSystemInfo() : base("Win32_ComputerSystem")
		{
		}
	}
}
