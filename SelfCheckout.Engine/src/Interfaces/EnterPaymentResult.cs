/*
 * Whether entering the payment view was confirmed or cancelled; returned by pre-payment actions
 * and by paid-bag handling.
 */
namespace SelfCheckout.Engine.Interfaces
{
    public enum EnterPaymentResult
    {
        EnterConfirmed = 0,
        EnterCancelled = 1,
        Proceed = EnterConfirmed,
        Abort = EnterCancelled
    }
}
