/*
 * Length rules: exact, exact or empty, at most, non-empty at most.
 */
namespace SelfCheckout.CashRegister.Entities.PosAction
{
    public enum PosActionInputOptionsLengthRequirements
    {
        Exact,
        ExactOrEmpty,
        LessOrEqual,
        NotEmptyLessOrEqual
    }
}
