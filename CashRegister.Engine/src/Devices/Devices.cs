using System.Collections.Generic;
using Core.Types;

namespace CashRegister.Engine.Devices
{
	/// <summary>
	/// The installed devices by the name of what they provide (e.g. "FSSpooler", "Display0"); null when none.
	/// </summary>
	public class Devices : Singleton<Devices>
	{
		private readonly Dictionary<string, object> devices = new Dictionary<string, object>();

		private Devices()
		{
		}

		public object this[string name]
		{
			get
			{
				lock (devices)
				{
					object device;
					return devices.TryGetValue(name, out device) ? device : null;
				}
			}
			set
			{
				lock (devices)
					devices[name] = value;
			}
		}
	}
}
