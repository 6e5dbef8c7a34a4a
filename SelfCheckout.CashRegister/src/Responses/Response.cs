namespace SelfCheckout.CashRegister.Responses
{
    /// <summary>
    /// Common part of every answer of the cash register.
    /// </summary>
    public class Response
    {
        public bool Success { get; set; }

        public ErrorType ErrorType { get; set; }

        public string ErrorMessage { get; set; }
    }
}
