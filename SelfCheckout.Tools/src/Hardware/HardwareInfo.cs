/*
 * Base for WMI-backed hardware readers: a subclass passes a class name, and each property getter
 * calls GetAttribute, which re-runs the stored query and returns the first instance's value as
 * text. ToString lists every public property through reflection, so printing an object runs one
 * query per property.
 */
using System;
using System.Management;
using System.Text;

namespace SelfCheckout.Tools.Hardware
{
	public abstract class HardwareInfo
	{
		private readonly ManagementObjectSearcher searcher;

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.AppendLine("-----------------------------------------------------------------------------");
			builder.AppendLine($"{GetType().Name} Properties:");
			builder.AppendLine("-----------------------------------------------------------------------------");

			foreach (var info in GetType().GetProperties())
			{
				builder.AppendLine($"{info.Name}: {info.GetValue(this, null)}");
			}
			builder.AppendLine("-----------------------------------------------------------------------------");

			return builder.ToString();
		}

		protected HardwareInfo(string computerSystemHardwareClass)
		{
			searcher = new ManagementObjectSearcher(@"root\cimv2", $"select * from {computerSystemHardwareClass}");
		}

		protected string GetAttribute(string attributeName)
		{
			try
			{
				using (var results = searcher.Get())
				{
					foreach (var mo in results)
					{
						using (mo)
						{
							// Returns after the first instance; a null property value throws here
							// and is caught, so the result is an empty string.
							return mo[attributeName].ToString();
						}
					}
				}
				return string.Empty;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
