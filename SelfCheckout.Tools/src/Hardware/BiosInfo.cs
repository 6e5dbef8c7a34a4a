/*
 * Reads firmware details from the WMI Win32_BIOS class, with one query per property read and an
 * empty string when the query fails or finds nothing.
 */
using System;

namespace SelfCheckout.Tools.Hardware
{
	public class BiosInfo : HardwareInfo
	{
		public string SmBiosBiosVersion
		{
			get { return GetAttribute("SMBIOSBIOSVersion"); }
		}

		public string Manufacturer
		{
			get { return GetAttribute("Manufacturer"); }
		}

		public string Name
		{
			get { return GetAttribute("Name"); }
		}

		public string SerialNumber
		{
			get { return GetAttribute("SerialNumber"); }
		}

		public string Version
		{
			get { return GetAttribute("Version"); }
		}

		public BiosInfo() : base("Win32_BIOS")
		{
		}
	}
}
