using System;

namespace SelfCheckout.Devices
{
	/// <summary>
	/// Wyjątek zgłaszany, gdy nie zarejestrowano wagi.
	/// </summary>
	public class ScaleNotRegisteredException : Exception
	{
		public ScaleNotRegisteredException()
		{
		}
	}
}
