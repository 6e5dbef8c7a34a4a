/*
 * Storage contract for persisted messages: save, list serialized records, delete, or flag one
 * invalid by id.
 */
using System.Collections.Generic;

namespace Core.Export {

	public interface IOutgoingMessagesDAO {
		void SaveMessage(IOutgoingMessage message);

		List<SerializedOutgoingMessage> FindAll();


		void DeleteMessage(IOutgoingMessage message);

		void MarkAsInvalid(int id);
	}
}
