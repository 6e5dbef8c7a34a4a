/*
 * Queue contract that OutgoingMessagesQueue registers as the single process-wide instance.
 */
using Core.Types;

namespace Core.Export {

	public interface IOutgoingMessagesQueue {
		void Add([NotNull]IOutgoingMessage message);

		int Count{get;}


		void RequestSend();
	}
}
