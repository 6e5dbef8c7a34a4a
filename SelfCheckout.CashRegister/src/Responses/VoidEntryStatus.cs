/*
 * Success is 0, so an uninitialized status reads as Success.
 */
namespace SelfCheckout.CashRegister.Responses
{
    public enum VoidEntryStatus
    {
        Success,
        ToManyPositions,
        Error        
    }
}
