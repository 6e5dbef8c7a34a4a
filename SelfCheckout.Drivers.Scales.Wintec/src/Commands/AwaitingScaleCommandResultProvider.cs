/*
 * Waits for the scale's response packet to one command and turns it into a success flag. Notify
 * puts the packet into a queue, and GetResult takes it out, waiting if it has not arrived yet. A
 * shutdown abandons the queue, so a GetResult that is still waiting returns failure instead of
 * blocking.
 */
using Core.Multithreading;
using SelfCheckout.Drivers.Scales.Wintec.Exceptions;
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    class AwaitingScaleCommandResultProvider : ScaleCommandResultProvider, ICommandResponsePacketObserver
    {
        private readonly BlockingQueue<CommandResponsePacket> response = new BlockingQueue<CommandResponsePacket>();

        public AwaitingScaleCommandResultProvider()
        {
            ThreadManager.Instance.ShutdownEvent += OnShutdown;
        }

        private void OnShutdown()
        {
            response.Abandon();
        }

        public override ScaleCommandResult GetResult()
        {
            try
            {
                return new ScaleCommandResult() { Success = response.Get().GetSuccess() };
            }
            catch (AbandonedBlockingQueueException ex)
            {
                return new ScaleCommandResult() { Success = false };
            }
            finally
            {
                // Runs on every path. After one result the instance no longer listens for
                // shutdown, so each instance serves a single GetResult call.
                ThreadManager.Instance.ShutdownEvent -= OnShutdown;
            }
        }

        public void Notify(CommandResponsePacket responsePacket)
        {
            response.Put(responsePacket);
        }
    }
}
