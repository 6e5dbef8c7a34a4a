/*
 * Starts a suggestions server that holds one suggestion each for registers 7 and 8, with the
 * hand-detected flag set. It then checks that the REST service, asking for register 7, gets
 * exactly one prediction with that register's PLU, and that the server's hand warning is read
 * back.
 */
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
        public void AsksForThisRegistersSuggestionsAndReadsThemAndTheHandWarning()
        {
            // Binding port 0 makes the system pick a free loopback port, which is read and
            // released so the server below can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var server = new ProductSuggestionsServer(port))
            {
                server.Put("7", "5900000000017");
                server.Put("8", "5900000000024");
                server.HandDetected = true;

                SuggestionResponse response = new ProductTreeSuggestionRestService($"http://127.0.0.1:{port}").RequestSuggestions(new SuggestionRequest { CashRegisterNumber = "7", NumberOfPredictions = 5 });
                Assert.Equal("5900000000017", response.Predictions.Single().Plu);
                Assert.True(response.Warnings.HandDetected);
            }
        }
    }
}
