/*
 * Routes each incoming command response to the oldest observer still waiting, in the order the
 * observers were registered, using a blocking queue. Notify waits until an observer is registered.
 * After shutdown abandons the queue, Notify drops the response silently.
 */
using Core.Multithreading;
using SelfCheckout.Drivers.Beams.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class CommandResponsePacketNotifier
    {
        private readonly BlockingQueue<ICommandResponsePacketObserver> responseObserverQueue = new BlockingQueue<ICommandResponsePacketObserver>();

        public CommandResponsePacketNotifier()
        {
            ThreadManager.Instance.ShutdownEvent += () =>
            {
                responseObserverQueue.Abandon();                
            };
        }

        public void RegisterCommandExecution(ICommandResponsePacketObserver observer)
        {
            responseObserverQueue.Put(observer);
        }

        public void Notify(CommandResponsePacket commandResponse)
        {
            try
            {
                // Get removes the observer as it is served, so each observer receives exactly one
                // response.
                responseObserverQueue.Get().Notify(commandResponse);
            }
            catch (AbandonedBlockingQueueException)
            {
            }
        }
    }
}
