/*
 * Callback contract; implementers receive no message details, only the notification itself.
 */
namespace Core.Export {

	public interface IPersistentMessageSentObserver {
		/// <summary>
		/// Called when message is sent and deleted from persistent queue (file or database)
		/// </summary>
		void OnMessageSendAndDeleted();
	}
}
