/*
 * Response outcomes; Success aliases Ok, both zero, so an unset status reads as Ok.
 */
namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    public enum ResponseStatus
    {
        Ok,
        Failed,
        Timeout,
        WrongCard,
        Success = Ok
    }
}
