/*
 * Waits for the device's reply to one command. The reading side puts a response packet into a
 * blocking queue through Notify, and GetResult or GetStringResult takes it out, blocking the
 * caller until it arrives. A shutdown abandons the queue, so a waiting caller gets a failure or an
 * empty string instead of hanging.
 */
using Core.Multithreading;
using SelfCheckout.Drivers.Beams.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class AwaitingBeamCommandResultProvider : BeamCommandResultProvider, ICommandResponsePacketObserver
    {
        private readonly BlockingQueue<CommandResponsePacket> response = new BlockingQueue<CommandResponsePacket>();

        public AwaitingBeamCommandResultProvider()
        {
            ThreadManager.Instance.ShutdownEvent += OnShutdown;
        }

        private void OnShutdown()
        {
            response.Abandon();
        }

        public override BeamCommandResult GetResult()
        {
            try
            {
                return new BeamCommandResult
                {
                    Success = response.Get().GetSuccess()
                };
            }
            catch (AbandonedBlockingQueueException)
            {
                return new BeamCommandResult { Success = false };
            }
            finally
            {
                // Detaching in finally, whether a packet arrived or the queue was abandoned, keeps
                // the shutdown event from holding this provider after its one use.
                ThreadManager.Instance.ShutdownEvent -= OnShutdown;
            }
        }

        public override string GetStringResult()
        {
            try
            {
                return response.Get().ToString();
            }
            catch (AbandonedBlockingQueueException)
            {
                return "";
            }
            finally
            {
                ThreadManager.Instance.ShutdownEvent -= OnShutdown;
            }
        }

        public void Notify(CommandResponsePacket responsePacket)
        {
            // Each Put is matched by at most one Get, since each getter is meant to be called once
            // per provider.
            response.Put(responsePacket);
        }
    }
}
