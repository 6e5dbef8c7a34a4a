/*
 * Holds one process-wide DAO factory that a subclass installs through RegisterDAOFactory; Instance
 * throws until that happens, and a later registration replaces the earlier one.
 */
namespace Core.Export {

	public abstract class OutgoingMessagesDAOFactory {
		private static OutgoingMessagesDAOFactory daoFactory;

		public abstract IOutgoingMessagesDAO GetOutgoingMessagesDAO();

		private static object SyncRoot = new object();


		public static OutgoingMessagesDAOFactory Instance {
			get {
				// Readers and the registration share SyncRoot, so a registered factory is seen by
				// later readers.
				lock (SyncRoot) {
					if (daoFactory == null) {
						throw new System.Exception("OutgoingMessagesDAOFactory not initialized!");
					}
					return daoFactory;
				}
			}
		}

		protected static void RegisterDAOFactory(OutgoingMessagesDAOFactory daof) {
			lock (SyncRoot) {
				daoFactory = daof;
			}
		}
	}
}
