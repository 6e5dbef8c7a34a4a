/*
 * Immutable login and password pair for whoever executes an attendant command.
 */
namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class CommandExecutorContext
	{
		public string Login { get; }

		public string Password { get; }

		public CommandExecutorContext(string login, string password)
		{
			Login = login;
			Password = password;
		}
	}
}
