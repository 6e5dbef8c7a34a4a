/*
 * Exposes motherboard details from the WMI Win32_BaseBoard class; each getter runs a fresh query
 * through the base class and returns an empty string when the value is unavailable.
 */
namespace SelfCheckout.Tools.Hardware
{
	public class BaseBoardInfo : HardwareInfo
	{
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

		public string SerialNumber
		{
			get { return GetAttribute("SerialNumber"); }
		}

		public string Sku
		{
			get { return GetAttribute("SKU"); }
		}

		public string Product
		{
			get { return GetAttribute("Product"); }
		}

		public BaseBoardInfo() : base("Win32_BaseBoard")
		{
		}
	}
}
