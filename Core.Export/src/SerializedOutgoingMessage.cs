/*
 * Mutable value type holding one stored message record: a numeric id, the message type name and
 * its serialized text, as IOutgoingMessagesDAO.FindAll returns them.
 */
namespace Core.Export {

	/// <summary>
	/// As a struct, changing a copy taken from a list leaves the list entry unchanged.
	/// </summary>
	public struct SerializedOutgoingMessage {
		public SerializedOutgoingMessage(int id, string messageType, string messageData) {
			this.id = id;
			this.messageType = messageType;
			this.messageData = messageData;
		}

		private int id;
		private string messageType;
		private string messageData;


		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}

		public string MessageType {
			get { return this.messageType; }
			set { this.messageType = value; }
		}

		public string MessageData {
			get { return this.messageData; }
			set { this.messageData = value; }
		}

	}
}
