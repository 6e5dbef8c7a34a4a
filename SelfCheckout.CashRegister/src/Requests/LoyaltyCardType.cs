/*
 * Loyalty card variants; Default is 0, so unset fields read Default.
 */
namespace SelfCheckout.CashRegister.Requests
{
    public enum LoyaltyCardType
    {
        Default,
        
        Olcas
    }
}
