/*
 * Source of a command's outcome, either as a success flag or as reply text.
 */
namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal abstract class BeamCommandResultProvider
    {
        public abstract BeamCommandResult GetResult();
        public abstract string GetStringResult();
    }
}
