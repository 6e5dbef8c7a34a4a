/*
 * Builds node handlers from registration delegates. Each creator runs its delegate against a fresh
 * registerer and returns the handler that registerer builds. The Register methods hand such
 * creators to the command factory or the transaction-aware factory under a command name.
 */
using System;
using Core.Types;

namespace Core.Import
{
	public static class HandlerBuilder
    {
        internal class InternalCommandCreator<T> : PerThreadSafeNodeHandlerCreator where T : new()
        {
            private readonly Action<ICommandRegisterer<T>> registerAction;

            public InternalCommandCreator([NotNull] Action<ICommandRegisterer<T>> del)
            {
                registerAction = del;
            }

            /// <summary>
            /// Runs the delegate again on each request, so every created handler gets its own
            /// registerer and its own configuration.
            /// </summary>
            protected override INodeHandler CreateNodeHandler()
            {
                var registerer = new CommandRegisterer<T>();
                registerAction(registerer);
                return registerer.Build();
            }
        }

        internal class InternalTransactionalCreator<T> : PerThreadSafeTransactionAwareEntityHandlerCreator where T : new()
        {
            private readonly Action<ITransactionAwareRegisterer<T>> registerAction;

            public InternalTransactionalCreator([NotNull] Action<ITransactionAwareRegisterer<T>> del)
            {
                registerAction = del;
            }

            protected override ITransactionAwareEntityHandler CreateNodeHandler()
            {
                var registerer = new TransactionAwareRegisterer<T>();
                registerAction(registerer);
                return registerer.Build();
            }
        }


		public static void RegisterCommand<T>([NotNull] string commandName, [NotNull] Action<ICommandRegisterer<T>> del) where T : new()
		{
			CommandHandlersFactory.Instance.RegisterCommandHandlerCreator(commandName, new InternalCommandCreator<T>(del));
		}


		public static void RegisterCommand([NotNull] string commandName, [NotNull] Action del)
		{
			// Wraps a parameterless action as a command over a plain object entity. Its parsed
			// callback ignores the entity and only invokes the action.
			RegisterCommand<object>(commandName, entity => entity.OnParsed(e => del()));
		}


		public static void RegisterTransactionAwareCommand<T>([NotNull] string commandName, [NotNull] Action<ITransactionAwareRegisterer<T>> del) where T : new()
		{
            TransactionAwareEntityHandlersFactory.Instance.RegisterTransactionAwareHandlerCreator(commandName,new InternalTransactionalCreator<T>(del));
		}


        /// <summary>
        /// Builds one handler at once and registers it in no factory; the caller decides where it
        /// is attached.
        /// </summary>
        public static INodeHandler CreateEntityHandler<ENTITY>([NotNull] Action<ICommandRegisterer<ENTITY>> registerAction) where ENTITY : new()
        {
			CommandRegisterer<ENTITY> registerer = new CommandRegisterer<ENTITY>();
			registerAction(registerer);
			return registerer.Build();
		}
    }
}
