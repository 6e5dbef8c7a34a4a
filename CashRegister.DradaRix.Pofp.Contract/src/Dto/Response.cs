/*
 * Base response type: a status, zero value Ok by default, plus a message.
 */
namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    //-------------------------------------------------
    // Base response type
    public class Response
    {
        public ResponseStatus Status { get; set; }
        public string Message;
    }
}
