/*
 * Checks that the engine's price checker service, pointed at the port given under
 * CashRegisterConnection in the loaded config, returns an article's product name and regular
 * price. It also checks that a code expected to match no article comes back as null.
 */
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    // The engine's price checker against the stand-in cash register's price-checker server.
    [Collection("cash register")]
    public class PriceCheckerTests
    {
        public PriceCheckerTests(CashRegisterFixture fixture)
        {
        }

        [Fact]
        public void ThePriceCheckerShowsTheArticlesPrice()
        {
            var prices = new Services.PriceCheckerService($"http://127.0.0.1:{Core.Configuration.Config.Root["CashRegisterConnection"]["Port"].GetInt()}/PriceChecker/");

            Services.Responses.PriceCheckerResponse beer = prices.RequestPrice("5900000000031");
            Assert.Equal("Beer 0.5L", beer.ProductName);
            Assert.Equal(4.59m, beer.RegularPrice);
            Assert.Null(prices.RequestPrice("404"));
        }
    }
}
