/*
 * Result provider that waits for nothing: it reports success and an empty reply without reading
 * any device response.
 */
namespace SelfCheckout.Drivers.Beams.Wintec.Commands
{
    internal class DummyBeamCommandResultProvider : BeamCommandResultProvider
    {
        public override BeamCommandResult GetResult()
        {
            return new BeamCommandResult
            {
                Success = true,
            };
        }

        public override string GetStringResult()
        {
            return "";
        }
    }
}
