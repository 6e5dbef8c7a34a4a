/*
 * Price check screen states: waiting for a barcode, product found, or product not found.
 */
namespace SelfCheckout.Engine.ViewModels
{
    public enum PriceCheckerState
    {
        WaitingForBarcode = 0,
        ProductFound = 1,
        ProductNotFound = 2
    }
}
