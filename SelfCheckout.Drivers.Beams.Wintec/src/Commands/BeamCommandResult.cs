/*
 * Outcome of one beam command, holding only whether it succeeded.
 */
namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class BeamCommandResult
    {
        public bool Success { get; set; }
    }
}
