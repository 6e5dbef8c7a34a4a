using System;
using Core.Tools;
using Core.Types;

namespace CashRegister.ServiceLog
{
	/// <summary>
	/// An entry of the service log: what happened and when.
	/// </summary>
	public abstract class ServiceLogEvent
	{
		protected ServiceLogEvent()
		{
			Time = DateTime.Now;
		}

		public DateTime Time { get; private set; }
	}

	/// <summary>
	/// The service log: every entry goes to the application log as one info line.
	/// </summary>
	public class ServiceLogger : Singleton<ServiceLogger>
	{
		private ServiceLogger()
		{
		}

		public void Log(ServiceLogEvent evt)
		{
			Core.Tools.Log.Instance.LogInfo("[ServiceLog] {0:yyyy-MM-dd HH:mm:ss} {1}", evt.Time, evt);
		}
	}
}
