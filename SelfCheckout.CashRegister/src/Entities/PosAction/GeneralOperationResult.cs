/*
 * Three operation outcomes; Ok and Continue alias Accepted and PosAction.
 */
namespace SelfCheckout.CashRegister.Entities.PosAction
{
    public enum GeneralOperationResult
    {
        Accepted,
        Rejected,
        PosAction,
        Ok = Accepted,
        Continue = PosAction
    }
}
