/*
 * Stand-in for the fiscal printer spooler device (Devices.Instance["FSSpooler"]): it keeps which
 * cashier the printer has logged in and writes each login and logout to the console.
 */
using System;
using CashRegister.Base.Interfaces;

namespace CashRegisterWin.StandIn
{
	public class FiscalSpoolerStandIn : IFSSpooler
	{
		public string LoggedInCashier { get; private set; }

		public void LoginCashier(string loginData)
		{
			LoggedInCashier = loginData;
			Console.WriteLine("fiscal printer: cashier {0} logged in", loginData);
		}

		public void LogoutCashier(string loginData)
		{
			if (LoggedInCashier == loginData)
				LoggedInCashier = null;
			Console.WriteLine("fiscal printer: cashier {0} logged out", loginData);
		}
	}
}
