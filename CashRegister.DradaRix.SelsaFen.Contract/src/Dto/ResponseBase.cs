/*
 * Status and message shared by responses; Message is a field, not a property.
 */
namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    public class ResponseBase
    {
        public ResponseStatus Status { get; set; }
        public string Message;
    }
}
