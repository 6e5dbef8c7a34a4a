using Autofac;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Communication.Interfaces;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    // 038's client, as its ServicesModule registers it, against the stand-in cash register.
    [Collection("cash register")]
    public class ScoRestServiceTests
    {
        private readonly CashRegisterFixture fixture;
        private readonly IScoService sco;

        public ScoRestServiceTests(CashRegisterFixture fixture)
        {
            this.fixture = fixture;
            var builder = new ContainerBuilder();
            builder.RegisterModule<CashRegister.Integration.ServicesModule>();
            sco = builder.Build().Resolve<IScoService>();
            sco.VoidTransaction(new VoidTransactionRequest());
            sco.LogOut(new LogoutRequest());
        }

        [Fact]
        public void GivesAnArticlesDetails()
        {
            GetItemResult milk = sco.GetItemDetails("5900000000017");
            Assert.Equal("Milk 1L", milk.Article.ArticleName);
            Assert.Equal(349, milk.ItemPrice);
        }

        [Fact]
        public void RequestsShutdown()
        {
            sco.RequestShutdown();
            Assert.True(fixture.Host.ShutdownRequested);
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
