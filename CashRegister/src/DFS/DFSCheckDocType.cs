/*
 * Kinds of fiscal documents and register states used with the tax service. A document kind is
 * stored as its int value in CHECKHEAD.DOCTYPE, so the values must stay fixed. The sale kind goes
 * under several names (Fiscal, Sale, Sell, SALE) and the return under two (FiscalReturn,
 * RETURN_SALE); each alias has the same value.
 */
namespace CashRegister.DFS
{
    public enum DFSCheckDocType
    {
        Fiscal = 0,
        Sale = Fiscal,
        Sell = Fiscal,
        SALE = Fiscal,
        FiscalReturn = 1,
        RETURN_SALE = FiscalReturn,
        OpenShift = 2,
        CloseShift = 3,
        InFunds = 4,
        OutFunds = 5
    }

    /// <summary>
    /// Register state as the service reports it in CashRegisterState (0 closed, 1 opened).
    /// </summary>
    public enum CashRegisterState
    {
        Closed = 0,
        Opened = 1
    }
}
