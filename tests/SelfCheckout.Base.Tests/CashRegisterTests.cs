using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Responses;
using Xunit;

namespace SelfCheckout.Base.Tests
{
    public class CashRegisterTests
    {
        private static CashRegisterInfo Info(long quantity)
        {
            var article = new Article(7, "Milk", ProductTypeCode.Normal, "pcs", false, "light", 0, 0, 0, false, false, 0, false, 259, "", false, false, null);
            var position = new ReceiptPosition(0, "590", "590", ReceiptPositionType.Fiscal, article, quantity, 259, 259 * quantity / 1000, 0, 0, false, null);
            var receipt = new Receipt(new DateTime(2026, 1, 2), new[] { position }, 12, 0, 259, ReceiptPaymentsFactory.Empty, new DateTime(2026, 1, 2),
                3, null, true, false, false, true, false, null, new PromotionRealizationReport(new List<PromotionRealization>()));
            return new CashRegisterInfo { Success = true, CashRegisterNumber = "1", ShopNumber = "10", IsUserLogged = true, CurrentReceipt = receipt };
        }

        [Fact]
        public void PolledInfoDiffersOnlyWhenTheCashRegisterChanged()
        {
            Assert.Equal(Info(1000), Info(1000));
            Assert.NotEqual(Info(1000), Info(2000));
        }

        [Fact]
        public void LaneStatesAreTheCashRegisterStates()
        {
            // getInfo gives WaitingForInitialization/WaitingForLogin/Ready; the lane opens and closes on its own names.
            Assert.Equal(CashRegisterState.Disconnected, CashRegisterState.WaitingForInitialization);
            Assert.Equal(CashRegisterState.Idle, CashRegisterState.WaitingForLogin);
            Assert.Equal(CashRegisterState.IdleTransaction, CashRegisterState.Ready);
        }

        [Fact]
        public async Task PaymentStrategiesHandTheirDataToThePaymentService()
        {
            var service = new RecordingPaymentService();

            await new AddPaymentByTenderTypeStrategy("card").AddPayment(service, true);
            await new AddPaymentByTenderSelectorStrategy("3").AddPayment(service, false);
            await new AddPaymentByBarcodeStrategy("2900001").AddPayment(service, false);

            Assert.Equal(new[] { "type card True", "selector 3 False", "barcode 2900001 False" }, service.Calls);
        }

        private class RecordingPaymentService : IPaymentService
        {
            public readonly List<string> Calls = new List<string>();

            public bool HandlingPayment => false;

            public Task<AddTenderResult> AddPayment(Payment payment) => throw new NotSupportedException();

            public Task<AddTenderResult> AddPaymentByTenderType(string tenderType, bool hidePaymentMessages = false) => Record($"type {tenderType} {hidePaymentMessages}");

            public Task<AddTenderResult> AddPaymentByTenderSelector(string tenderSelector, bool hidePaymentMessages = false) => Record($"selector {tenderSelector} {hidePaymentMessages}");

            public Task<AddTenderResult> AddPaymentByBarcode(string barcode, bool hidePaymentMessages = false) => Record($"barcode {barcode} {hidePaymentMessages}");

            public Task Pay() => Task.CompletedTask;

            private Task<AddTenderResult> Record(string call)
            {
                Calls.Add(call);
                return Task.FromResult(new AddTenderResult { Success = true });
            }
        }
    }
}
