/*
 * Kind of a row in a shift's document list. Receipts keep the DFSCheckDocType values read from
 * CHECKHEAD.DOCTYPE; Z-reports come from the ZFORM table as 999.
 */
using CashRegister.DFS;

namespace CashRegister.DB
{
    public enum DBCheckHeadsType
    {
        Fiscal = DFSCheckDocType.Fiscal,
        FiscalReturn = DFSCheckDocType.FiscalReturn,
        OpenShift = DFSCheckDocType.OpenShift,
        CloseShift = DFSCheckDocType.CloseShift,
        InFunds = DFSCheckDocType.InFunds,
        OutFunds = DFSCheckDocType.OutFunds,
        ZReport = 999
    }
}
