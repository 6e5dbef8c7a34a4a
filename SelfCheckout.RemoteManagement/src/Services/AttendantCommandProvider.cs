/*
 * Base for providers that expose one attendant command. Each provider carries an id, a description
 * and an access right, reports through CanExecute whether its command is available, and builds a
 * command object on each CreateCommand call.
 */
using System;
using SelfCheckout.RemoteManagement.Interfaces;

namespace SelfCheckout.RemoteManagement.Services
{
    /// <summary>
    /// Creates the commands of one kind and tells when they can be executed.
    /// </summary>
    public abstract class AttendantCommandProvider
    {
        /// <summary>
        /// Protected so subclasses can raise the change directly, while the public event only adds
        /// and removes handlers.
        /// </summary>
        protected Action<AttendantCommandProvider> canExecuteChanged;

        public string Id { get; }

        public string Description { get; }

        public string AccessRight { get; }

        public string CommandId => Id;

        /// <summary>
        /// The runtime class name, so each subclass reports its own type.
        /// </summary>
        public string CommandType => GetType().Name;

        public string CommandDescription => Description;

        public event Action<AttendantCommandProvider> CanExecuteChanged
        {
            add { canExecuteChanged += value; }
            remove { canExecuteChanged -= value; }
        }

        protected AttendantCommandProvider(string id, string description, string accessRight)
        {
            Id = id;
            Description = description;
            AccessRight = accessRight;
        }

        public abstract bool CanExecute();

        public abstract IAttendantCommand CreateCommand();
    }
}
