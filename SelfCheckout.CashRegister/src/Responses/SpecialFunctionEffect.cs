/*
 * Two special function effects; SignedOff is 0 and therefore the default.
 */
namespace SelfCheckout.CashRegister.Responses
{
    public enum SpecialFunctionEffect
    {
        SignedOff,
        TransactionClosed
    }
}
