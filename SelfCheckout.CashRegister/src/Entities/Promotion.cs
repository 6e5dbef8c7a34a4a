namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// A discount shown to the customer: its printed name and its value (Decimal2 storage).
    /// </summary>
    public class Promotion
    {
        public string Name { get; }

        public long Value { get; }

        public Promotion(string name, long value)
        {
            Name = name;
            Value = value;
        }
    }
}
