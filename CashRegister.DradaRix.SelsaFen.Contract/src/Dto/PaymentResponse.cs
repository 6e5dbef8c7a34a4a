/*
 * Payment result: inherited status and message plus an optional transaction amount.
 */
namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    public class PaymentResponse : ResponseBase
    {
        public decimal? TransactionValue { get; set; }
    }
}
