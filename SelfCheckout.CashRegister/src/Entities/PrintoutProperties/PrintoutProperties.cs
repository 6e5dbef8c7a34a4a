namespace SelfCheckout.CashRegister.Entities.PrintoutProperties
{
    /// <summary>
    /// Where a promotion's discount is printed.
    /// </summary>
    public enum Location
    {
        PrintAfterCustomerPayment,
        PrintAsNegativeTender,
        Article,
        Receipt
    }

    /// <summary>
    /// Tag and order under which a discount is printed.
    /// </summary>
    public class PrintoutProperties
    {
        public string PrintoutTag { get; }

        public int PrintoutOrder { get; }

        public PrintoutProperties(string printoutTag, int printoutOrder)
        {
            PrintoutTag = printoutTag;
            PrintoutOrder = printoutOrder;
        }

        public PrintoutProperties(string printoutTag) : this(printoutTag, 999999)
        {
        }
    }
}
