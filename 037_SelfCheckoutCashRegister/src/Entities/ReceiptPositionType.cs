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

        Label = 9        
    }
}
