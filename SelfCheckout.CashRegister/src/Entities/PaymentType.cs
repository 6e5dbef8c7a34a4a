namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// Kind of a tender; made from its Code (e.g. the Type element of a payment in Repositories.xml).
    /// </summary>
    public struct PaymentType
    {
        public enum Code
        {
            Cash,
            Card,
            Voucher,
            Other
        }

        public Code Value { get; set; }

        public PaymentType(Code value)
        {
            Value = value;
        }

        public static implicit operator PaymentType(Code code)
        {
            return new PaymentType(code);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
