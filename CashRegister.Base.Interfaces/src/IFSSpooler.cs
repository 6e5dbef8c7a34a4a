namespace CashRegister.Base.Interfaces
{
	/// <summary>
	/// Fiscal printer spooler: the device that queues the printer's jobs, here the cashier login and logout
	/// (the login data is what FiscalPrinterHelper.GetLoginData gives for the cashier).
	/// </summary>
	public interface IFSSpooler
	{
		void LoginCashier(string loginData);

		void LogoutCashier(string loginData);
	}
}
