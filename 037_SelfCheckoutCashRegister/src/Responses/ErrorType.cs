namespace SelfCheckout.CashRegister.Responses
{
    public enum ErrorType
    {
        None = 0,
        PrinterDoesNotAllowInvoice,
        ToManyPositions,
        CannotAddEntry,
        CashierNotFound,
        ItemNotFound,
        WeightningRequired,
        PrinterTimeIsHighlyInaccurate,
        SpecialFunctionNotSupported,
        HandledItemError,
        ItemRecalled,
        NotForScoSale,
        Internal,
        NotExecuted,
        ExpectedLoyaltyCard,
        CashRegisterIsAlreadyOpen,
        CashRegisterIsAlreadyClosed,
        CashierNotLoggedIn,
        NoReceipt,
        PaymentNotAllowed,
        ReceiptAlreadyStarted,
        TransactionInProgress,
        NoSuchPosition,
        DocumentAlreadyProcessing = 23,
        ParallelProcessingNotAllowed = 999
    }
}
