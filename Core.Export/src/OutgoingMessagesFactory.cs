/*
 * Maps message type names to creator objects and builds a new message by name. It does this
 * through one instance made by the static constructor. Registering a name again replaces its
 * creator, and a name that was never registered yields null.
 */
using System.Collections;

namespace Core.Export {

	public class OutgoingMessagesFactory {
		private static OutgoingMessagesFactory instance;
		private Hashtable outgoingMessagesCreators;


		public static OutgoingMessagesFactory Instance
		{
			get
			{
				return instance;
			}
		}

		static OutgoingMessagesFactory() {
			instance = new OutgoingMessagesFactory();
		}

		private OutgoingMessagesFactory() {
			outgoingMessagesCreators = new Hashtable();
		}

		public IOutgoingMessage GetOutgoingMessage(string OutgoingMessageType) {
			// Hashtable returns null for a missing key, so an unregistered type reaches the null
			// return instead of throwing; each successful call gets a fresh message from Create.
			lock (outgoingMessagesCreators.SyncRoot) {
				IOutgoingMessageCreator Creator = (IOutgoingMessageCreator)outgoingMessagesCreators[OutgoingMessageType];

				if (Creator != null)
					return Creator.Create();

				return null;
			}
		}

		public void RegisterOutgoingMessageCreator(string OutgoingMessageType, IOutgoingMessageCreator Creator) {
			lock (outgoingMessagesCreators.SyncRoot) {
				outgoingMessagesCreators[OutgoingMessageType] = Creator;
			}
		}

	}
}
