/*
 * Wraps the Receipt to be paid as a payment request.
 */
namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    public class PaymentRequest
    {
        public Receipt Receipt { get; set; }
    }
}
