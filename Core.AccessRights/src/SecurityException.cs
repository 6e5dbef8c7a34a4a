using System;
using Core.Tools;

namespace Core.AccessRights
{
	/// <summary>
	/// Thrown when the current user lacks the right to do what was asked.
	/// </summary>
	public class SecurityException : Exception
	{
		public SecurityException(string message) : base(message)
		{
		}
	}

	public static class SecurityHelper
	{
		/// <summary>
		/// A refused operation is logged and the program carries on.
		/// </summary>
		public static void HandleException(SecurityException exception)
		{
			Log.Instance.LogWarning("Access denied: {0}", exception.Message);
		}
	}
}
