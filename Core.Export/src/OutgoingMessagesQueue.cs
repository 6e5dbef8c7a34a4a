/*
 * Keeps one process-wide queue. The first implementation passed to RegisterOutgoingMessagesQueue
 * becomes Instance and is also registered through RootContainer.AsSingleton, and later calls are
 * ignored. Instance is null before any registration.
 */
using Core.Types;

namespace Core.Export {

	public abstract class OutgoingMessagesQueue : IOutgoingMessagesQueue {
		private static IOutgoingMessagesQueue outgoingMessagesQueue;


		public static IOutgoingMessagesQueue Instance {
			get {
				return outgoingMessagesQueue;
			}
		}

		public abstract void Add(IOutgoingMessage message);

		public abstract int Count { get; }


		public abstract void RequestSend();


		protected static void RegisterOutgoingMessagesQueue([NotNull] IOutgoingMessagesQueue implementation)
		{
			if (outgoingMessagesQueue == null)
			{
				outgoingMessagesQueue = implementation;
				RootContainer.AsSingleton<IOutgoingMessagesQueue>.Register(ctx => implementation);
			}
		}
	}
}
