using System.Linq;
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
        public void SellsPaysAndClosesAReceipt()
        {
            Assert.False(sco.GetCashRegisterInfo().IsUserLogged);
            Assert.True(sco.Login(new LoginRequest()).Success);
            Assert.True(sco.GetCashRegisterInfo().IsUserLogged);
            Assert.Equal(ErrorType.InappropriateStateError, sco.Login(new LoginRequest()).ErrorType);

            OpenTransactionResult opened = sco.OpenTransaction(new OpenTransactionRequest());
            Assert.True(opened.Success);
            Assert.True(sco.IsCurrentReceiptStarted());

            GetItemResult milk = sco.GetItemDetails("5900000000017");
            Assert.Equal("Milk 1L", milk.Article.ArticleName);
            Assert.Equal(349, milk.ItemPrice);
            GetItemResult unknown = sco.GetItemDetails("123");
            Assert.False(unknown.Success);
            Assert.Equal(ErrorType.UNKNOWN_PLU, unknown.ErrorType);

            AddItemResult added = sco.AddItem(new AddItemRequest { ItemCode = "5900000000017", Quantity = 2000 });
            Assert.Equal(698, added.Receipt.NativePaymentTotalValue);
            Assert.Equal("Milk 1L", added.Entry.Positions.Single().Article.ArticleName);
            Assert.False(sco.AddItem(new AddItemRequest { ItemCode = "123" }).Success);

            AddItemResult card = sco.AddLoyaltyCard(new AddLoyaltyCardRequest { CardNumber = "LC-1" });
            Assert.Equal(ReceiptPositionType.LoyaltyCard, card.Receipt.Positions[1].Type);
            VoidEntryResult voided = sco.VoidEntry(new VoidEntryRequest { PositionNumber = 1 });
            Assert.True(voided.Success);
            Assert.Single(voided.Receipt.Positions);

            Assert.False(sco.AddTender(new PaymentRequest { TenderType = "cash" }).Success);
            Assert.True(sco.BeginEnteringPayment(new BeginEnteringPaymentRequest()).Success);
            AddTenderResult paid = sco.AddTender(new PaymentRequest { TenderType = "cash" });
            Assert.Equal(698, paid.Receipt.Payments.NativePaymentPaidValue);
            Assert.Null(sco.GetCashRegisterInfo().CurrentReceipt);
            Assert.Equal("paid", fixture.Host.ClosedReceipts.Last().Item1);
        }

        [Fact]
        public void VerifiesUsersAndTheirRights()
        {
            Assert.Equal("admin", sco.VerifyUser(new VerifyUserRequest { Username = "admin", Password = "1234" }).Username);
            Assert.Equal("cashier", sco.VerifyUser(new VerifyUserRequest { IdentificationInfo = "CARD-CASHIER" }).Username);
            Assert.False(sco.VerifyUser(new VerifyUserRequest { Username = "admin", Password = "0000" }).Success);
            Assert.True(sco.VerifyUserRights(new VerifyPermissionsRequest { Username = "cashier", AccessRightId = "VoidEntryScoRight" }).IsGranted);
            Assert.False(sco.VerifyUserRights(new VerifyPermissionsRequest { Username = "cashier", AccessRightId = "VoidTransactionScoRight" }).IsGranted);
        }

        [Fact]
        public void TransformsVoidsAndShutsDown()
        {
            sco.Login(new LoginRequest());
            sco.AddItem(new AddItemRequest { ItemCode = "5900000000024" });

            Receipt invoice = sco.TransformToInvoice(new TransformToInvoiceRequest { Nip = "1234567890" }).Receipt;
            Assert.True(invoice.IsFullInvoice);
            Assert.Equal("1234567890", invoice.Customer.FiscalNumber);
            Assert.True(sco.TransformToStandardReceiptWithNip(new TransformToStandardReceiptWithNipRequest { Nip = "1" }).Receipt.IsStandardReceiptWithNip);
            Assert.True(sco.TransformToStandardReceipt(new TransformToStandardReceiptRequest()).Receipt.IsStandardReceipt);

            Assert.Equal(2, sco.AddDocument(new AddDocumentRequest { Base64EncodedDocument = "ZG9j" }).Receipt.Positions.Count);
            Assert.Equal(3, sco.AddBoardingPass(new AddBoardingPassRequest { FlightNumber = "LO1", DestinationAirport = "WAW", BoardingPassNumber = "BP1" }).Receipt.Positions.Count);
            Assert.True(sco.RunSpecialOperation("serviceMenu").Success);
            Assert.Equal(ErrorType.SpecialFunctionNotSupported, sco.RunSpecialOperation("nothing").ErrorType);

            Assert.Equal(ErrorType.TransactionInProgress, sco.LogOut(new LogoutRequest()).ErrorType);
            Assert.True(sco.VoidTransaction(new VoidTransactionRequest()).Success);
            Assert.False(sco.IsCurrentReceiptStarted());
            Assert.True(sco.LogOut(new LogoutRequest()).Success);
            Assert.Equal(ErrorType.UserAlreadyLoggedOff, sco.LogOut(new LogoutRequest()).ErrorType);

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
