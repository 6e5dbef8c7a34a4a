namespace SelfCheckout.CashRegister.Entities.PosAction
{
    /// <summary>
    /// Available result's enumerations:
    /// 'Ok' - completed correctly expected operation,
    /// 'UserBreak' - operation has been aborted by the user,
    /// 'Timeout' - operation has been aborted after expired period,
    /// 'Error' - operation has been aborted by the one of some error.
    /// </summary>
    public enum PosActionResult
    {
        Ok = 0,
        UserBreak = 1,
        Timeout = 2,
        Error = 3
    }
}
