/*
 * Marked obsolete: holds a printout tag and order, plus a Location enum with Article and Receipt
 * values.
 */
using System;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    [Obsolete]
    internal class PrintoutPropertiesDto
    {
        public string PrintoutTag { get; set; }
        public int PrintoutOrder { get; set; }
        
        public enum Location
        {
            Article,
            Receipt
        }
    }
}
