/*
 * Login and password of the user running a command, fixed at construction through get-only
 * properties with no null checks.
 */
using Core.Types;

namespace SelfCheckout.RemoteManagement.Interfaces.Entities
{
    public class CommandExecutorContext
    {
        [NotNull]
        public string Login { get; }
        [NotNull]
        public string Password { get; }

        public CommandExecutorContext([NotNull] string login, [NotNull] string password)
        {
            this.Login = login;
            this.Password = password;
        }
    }
}
