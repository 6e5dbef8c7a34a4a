/*
 * Describes one remotely executable command by id, type and description, each marked NotNull.
 */
using Core.Types;

namespace SelfCheckout.RemoteManagement.Interfaces
{
    public interface IRemotelyExecutableAttendantCommandCreator
    {
        [NotNull]
        string CommandId { get; }

        [NotNull]
        string CommandType { get; }

        [NotNull]
        string CommandDescription { get; }
    }
}
