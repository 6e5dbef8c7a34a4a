using System;
using System.Reflection;
using Core.Tools;

namespace CashRegister
{
	internal static class NetFrameworkFeatureChecker
	{
		/// <summary>
		/// Every check uses reflection, so this builds and runs on .NET 4.0 and reports what the
		/// installed runtime really provides.
		/// </summary>
		public static void LogDetectedFeatures()
		{
			try
			{
				// .NET 4.5+ features
				Log.Instance.LogInfo(".NET Framework 4.5+ features: {0}", IsNet450OrHigher() ? "Yes" : "No");
				
				// .NET 4.6+ features
				Log.Instance.LogInfo(".NET Framework 4.6+ features: {0}", IsNet460OrHigher() ? "Yes" : "No");
				
				// .NET 4.7+ features
				Log.Instance.LogInfo(".NET Framework 4.7+ features: {0}", IsNet47OrHigher() ? "Yes" : "No");
				
				// .NET 4.7.1+ features
				Log.Instance.LogInfo(".NET Framework 4.7.1+ features: {0}", IsNet471OrHigher() ? "Yes" : "No");
				
				// Check for specific .NET Framework version
				string frameworkVersion = null;
				// throwOnError is false so a missing type gives null instead of an exception.
				Type type = Type.GetType("System.Runtime.InteropServices.RuntimeInformation, mscorlib", throwOnError: false);
				if (type != null)
				{
					PropertyInfo prop = type.GetProperty("FrameworkDescription");
					// The property is static, hence the null target; a missing property leaves the
					// value null.
					frameworkVersion = prop?.GetValue(null, null) as string;
				}
				Log.Instance.LogInfo(".NET Framework Description: {0}", frameworkVersion ?? "Not available");
			}
			catch (Exception)
			{
				// If anything fails, we simply don't log the features
				// This ensures the application continues to run even if feature detection fails
			}
		}
		
		/// <summary>
		/// Each check tests one type or member that exists only in newer runtimes, so its presence
		/// marks the minimum version.
		/// </summary>
		private static bool IsNet471OrHigher()
		{
			// RuntimeFeature class was introduced in .NET 4.7.1
			return Type.GetType("System.Runtime.CompilerServices.RuntimeFeature, mscorlib", throwOnError: false) != null;
		}
		
		/// <summary>
		/// Checked by name because the enum member cannot be referenced when building against 4.0.
		/// </summary>
		private static bool IsNet47OrHigher()
		{
			// SecurityProtocolType.SystemDefault was introduced in .NET 4.7
			return Enum.IsDefined(typeof(System.Net.SecurityProtocolType), "SystemDefault");
		}
		
		/// <summary>
		/// The long overload is requested explicitly so other overloads do not match.
		/// </summary>
		private static bool IsNet460OrHigher()
		{
			// Check for System.GC.TryStartNoGCRegion (added in .NET 4.6)
			MethodInfo method = typeof(GC).GetMethod("TryStartNoGCRegion", new Type[] { typeof(long) });
			return method != null;
		}
		
		private static bool IsNet450OrHigher()
		{
			// Check for System.Runtime.CompilerServices.AsyncStateMachineAttribute (added in .NET 4.5)
			return Type.GetType("System.Runtime.CompilerServices.AsyncStateMachineAttribute, mscorlib", throwOnError: false) != null;
		}
	}
}
