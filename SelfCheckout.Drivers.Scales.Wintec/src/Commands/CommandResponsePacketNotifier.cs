/*
 * Matches incoming response packets to the commands awaiting them, first in, first out. Each
 * command execution registers its observer, and each Notify takes the oldest observer and hands it
 * the packet. Responses must therefore arrive in the order the commands were registered.
 */
using Core.Multithreading;
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    class CommandResponsePacketNotifier
    {
        private readonly BlockingQueue<ICommandResponsePacketObserver> responseObserverQueue = new BlockingQueue<ICommandResponsePacketObserver>();

        public CommandResponsePacketNotifier()
        {
            ThreadManager.Instance.ShutdownEvent += () => { responseObserverQueue.Abandon(); };
        }

        public void RegisterCommandExecution(ICommandResponsePacketObserver observer)
        {
            responseObserverQueue.Put(observer);
        }

        public void Notify(CommandResponsePacket commandResponse)
        {
            // If shutdown has abandoned the queue, the packet is silently dropped.
            try
            {
                responseObserverQueue.Get().Notify(commandResponse);
            }
            catch (AbandonedBlockingQueueException ex)
            {

            }
        }
    }
}
