/*
 * Common base for the open, close and void transaction events. It adds no members.
 */
namespace SelfCheckout.Engine.Events
{
    public abstract class SelfCheckoutTransactionEvent : SelfCheckoutEvent
    {
    }
}
