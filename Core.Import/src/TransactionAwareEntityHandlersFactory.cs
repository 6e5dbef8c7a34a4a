using Core.Types;

namespace Core.Import {
    /// <summary>
    /// Process-wide singleton registry of the data handlers, the twin of CommandHandlersFactory.
    /// </summary>
    public class TransactionAwareEntityHandlersFactory : BaseTransactionAwareEntityHandlersFactory {

		[NotNull]
		private static readonly TransactionAwareEntityHandlersFactory _instance = new TransactionAwareEntityHandlersFactory();

		[NotNull]
		public static TransactionAwareEntityHandlersFactory Instance {
			get {
				return _instance;
			}
		}

		private TransactionAwareEntityHandlersFactory() {
		}
	}
}
