/*
 * Gives a command's result. The dummy variant reports success at once, without waiting for any
 * response.
 */
namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    abstract class ScaleCommandResultProvider
    {
        public abstract ScaleCommandResult GetResult();
    }

    class DummyScaleCommandResultProvider : ScaleCommandResultProvider
    {
        public override ScaleCommandResult GetResult()
        {
            return new ScaleCommandResult() { Success = true };
        }
    }
}
