/*
 * Plain settable holder for paid bag settings: the amount prompt mode, bag barcodes, minimal and
 * default amounts, and a one-button switch.
 */
namespace SelfCheckout.Engine.Services
{
    internal sealed class PaidBagsConfig
    {
        public AskForPaidBagsMode AskForAmountMode { get; set; }
        public string PaidBagBarcode { get; set; }
        public string BagBarcodes { get; set; }
        public int MinimalAmount { get; set; }
        public int DefaultAmount { get; set; }
        public bool OneButtonMode { get; set; }
    }
}
