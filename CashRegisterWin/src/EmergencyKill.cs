/*
 * On Unix, hooks ThreadManager's shutdown event to start a bash child. The child waits 35 seconds
 * and then sends this process a signal whose number encodes the application's return code, so a
 * shutdown that hangs still ends.
 */
using System.Diagnostics;
using System.Timers;
using CashRegister.Engine.Base;
using CashRegister.Engine.Helpers;
using Core.Multithreading;

namespace CashRegister
{
	public class EmergencyKill
	{
		/// <summary>
		/// Signal numbers passed to kill. Exit and unknown codes map to 40, ApplicationRestart to
		/// 41, OSRestart and EmergencyOSRestart to 42, and Update to 45.
		/// </summary>
		private enum EmergencyReturnCodes
		{
			EmergencyExit = 40,
			EmergencyApplicationRestart = 41,
			EmergencyOSRestart = 42,
			EmergencyUpdate = 45
		}

		public static void Init()
		{
			if (EnvironmentInfosHelper.IsUnix())
			{
				ThreadManager.Instance.ShutdownEvent += EmergencyKillEvent;
			}
		}

		private static void EmergencyKillEvent()
		{
			int processId = Process.GetCurrentProcess().Id;

			EmergencyReturnCodes emergencyReturnCode;

			switch (Engine.Base.Application.Instance.ReturnCode)
			{
				case BaseApplication.ReturnCodes.Exit:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyExit;
					break;
				case BaseApplication.ReturnCodes.Update:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyUpdate;
					break;
				case BaseApplication.ReturnCodes.ApplicationRestart:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyApplicationRestart;
					break;
				case BaseApplication.ReturnCodes.OSRestart:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyOSRestart;
					break;
				case BaseApplication.ReturnCodes.EmergencyOSRestart:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyOSRestart;
					break;
				default:
					emergencyReturnCode = EmergencyReturnCodes.EmergencyExit;
					break;
			}

			// For example, ReturnCode Update with process id 1234 runs "sleep 35; kill -45 1234"
			// in a separate bash process.
			var bash = new ProcessStartInfo("bash")
						{
							Arguments = $"-c \"sleep 35; kill -{(int)emergencyReturnCode} {processId};\"",
							UseShellExecute = false,
							RedirectStandardInput = true,
							RedirectStandardOutput = true,
							CreateNoWindow = true
						};
			// A failure to start bash is swallowed, so shutdown continues without this delayed
			// kill.
			try
			{
				Process.Start(bash);
			}
			catch
			{ }
		}
	}
}
