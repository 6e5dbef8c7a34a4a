/*
 * Forwards formatted messages to Log.Instance.LogDebug, and callers compiled without DEBUG omit
 * the call entirely.
 */
using System.Diagnostics;
using Core.Types;

namespace Core.Tools
{
	public class TestDebugLogFacade
	{
		[Conditional("DEBUG")]
		[StringFormatMethod("message")]
		public static void Log(string message, params object[] args)
		{
			Core.Tools.Log.Instance.LogDebug(message, args);
		}
	}
}
