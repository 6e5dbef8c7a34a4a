/*
 * Creator contract; OutgoingMessagesFactory calls Create for each message requested by name.
 */
namespace Core.Export {

	public interface IOutgoingMessageCreator {
		IOutgoingMessage Create();
	}
}
