/*
 * Carries whether a scale command succeeded.
 */
namespace SelfCheckout.Drivers.Scales.Wintec.Commands
{
    class ScaleCommandResult
    {
        public bool Success { set; get; }
    }
}
