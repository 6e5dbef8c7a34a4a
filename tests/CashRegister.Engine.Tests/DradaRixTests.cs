using System;
using System.Collections.Generic;
using System.Linq;
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Services;
using CashRegister.DradaRix.SelsaFen.Services;
using DradaRix.PythonBinding;
using Xunit;
using SelsaFen = CashRegister.DradaRix.SelsaFen.Contract.Dto;
using PythonError = DradaRix.PythonBinding.Exception;

namespace CashRegister.Engine.Tests
{
    public class DradaRixTests
    {
        private static SelsaFen.PaymentRequest Receipt(int number, int items)
        {
            var list = Enumerable.Range(0, items).Select(i => new SelsaFen.ReceiptItem { Name = "P" + i, Price = 2.30m, Quantity = 2, Value = 4.60m, Discount = 0.10m }).ToList();
            return new SelsaFen.PaymentRequest { Receipt = new SelsaFen.Receipt { SiteId = "S", PosId = "1", ReceiptNr = number, DateTime = DateTime.Now, Items = list } };
        }

        [Fact]
        public void PayThroughPythonModule()
        {
            using (var session = new PpSessionFactory().CreateSession())
            {
                var paid = session.Pay(Receipt(Environment.TickCount, 2));
                Assert.Equal(SelsaFen.ResponseStatus.Success, paid.Status);
                Assert.Equal(9.00m, paid.TransactionValue);

                var error = Assert.Throws<ValueError>(() => session.Pay(Receipt(1, 0)));
                Assert.Contains("has no items", error.Message);
                Assert.Contains("SelsaFen.py", error.StackTrace);
            }
        }

        [Fact]
        public void PayMockOutcomesFollowItemCount()
        {
            var session = new PpSessionFactoryMock().CreateSession();
            Assert.Equal(SelsaFen.ResponseStatus.Success, session.Pay(Receipt(1, 3)).Status);
            Assert.Throws<System.Exception>(() => session.Pay(Receipt(1, 4)));
            Assert.Equal(SelsaFen.ResponseStatus.WrongCard, session.Pay(Receipt(1, 5)).Status);
        }

        [Fact]
        public void ReraiseFallsBackAlongMro()
        {
            var e = Assert.Throws<PythonError>(() => PythonError.Reraise(
                new List<string> { "KeyError", "LookupError", "Exception" }, "k", new List<StackFrame>()));
            Assert.Equal("k", e.Value);
        }

        [Fact]
        public void FiscalSessionReadsWithinLimitAndAcknowledges()
        {
            var pofp = new PofpSessionFactory().Create();
            var payment = Guid.NewGuid();
            var request = new CreateFiscalSessionRequest { PaymentUuid = payment };

            using (var session = pofp.CreateFiscalSession(request).Session)
            {
                Assert.Equal(ResponseStatus.RequestCanceledByOperator, session.ReadTransaction(new ReadTransactionRequest { MaxTotalReceiptItemCount = 2 }).Status);
                var read = session.ReadTransaction(new ReadTransactionRequest { MaxTotalReceiptItemCount = 3 });
                Assert.Equal(ResponseStatus.OK, read.Status);
                Assert.Equal(payment, read.Transaction.Header.Uuid);
                Assert.Equal(TransactionState.Paid, read.Transaction.Header.State);
                Assert.Equal(8.60m, read.Transaction.Receipts[1].Vat["2"].TotalProductValue);
                session.AcknowledgeFiscalTransactionEnd(new AcknowledgeFiscalTransactionEndRequest { Committed = true });
                Assert.Contains("committed", Assert.Throws<ValueError>(() => session.ReadTransaction(new ReadTransactionRequest())).Message);
            }

            var unacknowledged = pofp.CreateFiscalSession(request).Session;
            unacknowledged.Dispose();
            Assert.Contains("cancelled", Assert.Throws<ValueError>(() => unacknowledged.ReadTransaction(new ReadTransactionRequest())).Message);
        }

        [Fact]
        public void FiscalSessionMockCancelsOverItemLimit()
        {
            var session = new PofpSessionFactoryMock().Create().CreateFiscalSession(new CreateFiscalSessionRequest()).Session;
            Assert.Equal(ResponseStatus.RequestCanceledByOperator, session.ReadTransaction(new ReadTransactionRequest { MaxTotalReceiptItemCount = 5 }).Status);
            Assert.Equal(3, session.ReadTransaction(new ReadTransactionRequest { MaxTotalReceiptItemCount = 6 }).Transaction.Receipts.Count);
        }
    }
}
