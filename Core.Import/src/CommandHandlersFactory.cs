/*
 * Provides one shared CommandHandlersFactory, created when the type initializes; the private
 * constructor prevents any other instances.
 */
using Core.Types;

namespace Core.Import {
    public class CommandHandlersFactory :BaseNodeHandlerFactory {

		[NotNull]
		private static readonly CommandHandlersFactory _instance = new CommandHandlersFactory();

		[NotNull]
		public static CommandHandlersFactory Instance {
			get {
				return _instance;
			}
		}

		private CommandHandlersFactory() {
		}
	}
}
