using System.Linq;
using System.Net;
using System.Net.Sockets;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.Services;
using Stubs.ProductSuggestions;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    public class ProductSuggestionsTests
    {
        [Fact]
        public void SuggestsWhatLiesOnThisRegistersScaleAndPassesTheHandWarning()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var server = new ProductSuggestionsServer(port))
            {
                server.Put("7", "5900000000048");
                server.Put("7", "5900000000017");
                server.Put("8", "5900000000024");
                var service = new ProductTreeSuggestionRestService($"http://127.0.0.1:{port}");

                SuggestionResponse response = service.RequestSuggestions(new SuggestionRequest { CashRegisterNumber = "7", NumberOfPredictions = 1 });
                Assert.Equal("5900000000017", response.Predictions.Single().Plu);
                Assert.False(response.Warnings.HandDetected);

                server.HandDetected = true;
                response = service.RequestSuggestions(new SuggestionRequest { CashRegisterNumber = "7", NumberOfPredictions = 5 });
                Assert.Equal(new[] { "5900000000017", "5900000000048" }, response.Predictions.Select(p => p.Plu));
                Assert.True(response.Warnings.HandDetected);
            }
        }
    }
}
