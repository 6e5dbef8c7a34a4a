/*
 * Plain mutable record for one receipt line; no member computes or checks another, so nothing
 * keeps Value consistent with Quantity, Price and Discount.
 */
namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    public class ReceiptItem
    {
        public string ProductIndex { get; set; }
        public int ProductId { get; set; }
        public string Name { get; set; }
        public string Pkwiu { get; set; }
        public string VatRateFiscalCode { get; set; }
        public decimal VatRate { get; set; }
        /// <summary>
        /// Quantity is a decimal, so fractional amounts can be stored next to MeasureUnit.
        /// </summary>
        public decimal Quantity { get; set; }
        public string MeasureUnit { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
        public decimal Value { get; set; }
    }
}
