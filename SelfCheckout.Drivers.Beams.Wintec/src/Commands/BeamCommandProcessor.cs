/*
 * Builds LED on/off commands and direct commands, and runs each through a new BeamCommand on the
 * shared port. On/off commands don't wait for a device reply. Direct commands register an awaiting
 * provider with the notifier so the reply is routed back to the caller.
 */
using System.IO.Ports;

namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class BeamCommandProcessor
    {
        private readonly SerialPort port;
        private readonly CommandResponsePacketNotifier commandResponseNotifier;

        public BeamCommandProcessor(SerialPort port, CommandResponsePacketNotifier commandResponsePacketNotifier)
        {
            this.port = port;
            commandResponseNotifier = commandResponsePacketNotifier;
        }

        public BeamCommandResult TurnOn(int ledId)
        {
            // The id is left-padded to two digits: 3 gives LED03ON, while 123 stays LED123ON
            // because PadLeft never truncates.
            return ExecuteCommand("LED" + ledId.ToString().PadLeft(2, '0') + "ON");
        }

        public BeamCommandResult TurnOff(int ledId)
        {
            return ExecuteCommand("LED" + ledId.ToString().PadLeft(2, '0') + "OFF");
        }

        public string SendDirectCommand(string commandContent)
        {
            var command = new BeamCommand();
            var resultProvider = new AwaitingBeamCommandResultProvider();
            // Registering before the write means a reply that arrives quickly already finds this
            // provider queued in the notifier.
            commandResponseNotifier.RegisterCommandExecution(resultProvider);
            return command.ExecuteAndGetResponse(port, commandContent, resultProvider);
        }

        private BeamCommandResult ExecuteCommand(string commandContent)
        {
            var command = new BeamCommand();
            var resultProvider = new DummyBeamCommandResultProvider();
            return command.Execute(port, commandContent, resultProvider);
        }
    }
}
