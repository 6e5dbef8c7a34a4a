/*
 * Result of a chained action, Continue or Break; default(ChainedActionResult) is Continue.
 */
namespace SelfCheckout.Engine.Interfaces
{
    public enum ChainedActionResult
    {
        Continue = 0,
        Break = 1
    }
}
