/*
 * Reads ProductName and CurrentBuild under HKLM Windows NT CurrentVersion and returns the name,
 * relabelled as Windows 11 from build 22000. On failure it returns fixed text instead of throwing.
 */
using Core.Types;
using Microsoft.Win32;
using System;

namespace CashRegister
{
	/// <summary>
	/// Provides the name of the installed Windows version.
	/// </summary>
	internal static class WindowsVersionHelper
	{
		[NotNull]
		public static string GetWindowsName()
		{
			try
			{
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
				{

				if (rk == null)
					return "Unknown Windows version";

				string productName = rk.GetValue("ProductName").ToString();
				string buildNumber = rk.GetValue("CurrentBuild").ToString();

				// For example, "Windows 10 Pro" with build "22631" gives "Windows 11 Pro". A
				// non-numeric build keeps the stored name.
				if (int.TryParse(buildNumber, out int build) && build >= 22000)
				{
					// Windows 11 starts at build 22000
					productName = productName.Replace("Windows 10", "Windows 11");
				}
				return productName;
				}
			}
			catch(Exception)
			{
				// A missing value makes ToString throw, which also ends up here.
				return "Error retrieving Windows version";
			}
		}
	}
}
