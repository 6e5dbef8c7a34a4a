/*
 * Looks up a price synchronously by EAN string, returning a PriceCheckerResponse.
 */
using SelfCheckout.Engine.Services.Responses;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IPriceCheckerService
    {
        PriceCheckerResponse RequestPrice(string ean);
    }
}
