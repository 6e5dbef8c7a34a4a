/*
 * Receipt position kinds with explicit codes 0, 1 and 4 to 9, skipping 2 and 3.
 */
namespace SelfCheckout.CashRegister.Entities
{
    public enum ReceiptPositionType
    {
        Fiscal = 0,

        NonFiscal = 1,

        Ticket = 4,
        
        LoyaltyCard = 5,
            
        Bill = 6,

        DutyFreeInfo = 7,

        LoyaltyPayment = 8,

        Label = 9,

        /// <summary>
        /// VoidPosition continues from Label at 10, so the implicit members run from 10 to 20.
        /// </summary>
        VoidPosition,

        VoidReceipt,

        CloseReceipt,

        DiscountAdded,

        DiscountCanceled,

        DiscountAddedToPayment,

        DiscountCanceledFromPayment,

        LoyaltyCardAccount,

        LoyaltyCardSchemaOrProcessing,

        LoyaltyPoints,

        UseLoyaltyCard,
        /// <summary>
        /// Sale, Article and Default all equal Fiscal, which is 0.
        /// </summary>
        Sale = Fiscal,
        Article = Fiscal,
        Default = Fiscal
    }
}
