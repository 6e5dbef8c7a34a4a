namespace CashRegister.Services.Interfaces
{
	/// <summary>
	/// Switches the cash register into and out of training mode (resolved from the RootContainer).
	/// </summary>
	public interface ITrainingModeSetter
	{
		void EnterTrainingMode();

		void ExitTrainingMode();
	}
}
