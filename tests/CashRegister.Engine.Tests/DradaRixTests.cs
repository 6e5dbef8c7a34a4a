/*
 * Checks that errors raised on the Python side of the payment binding reach .NET as exceptions of
 * matching types. Paying a receipt with no items comes back as ValueError with Python frames in
 * its stack. Reraise is given a chain of class names and falls back along it. A fiscal session
 * disposed before it was acknowledged reports itself as cancelled on later reads.
 */
using System;
using System.Collections.Generic;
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
        [Fact]
        public void PythonErrorRaisesItsDotNetType()
        {
            using (var session = new PpSessionFactory().CreateSession())
            {
                var error = Assert.Throws<ValueError>(() => session.Pay(new SelsaFen.PaymentRequest { Receipt = new SelsaFen.Receipt { SiteId = "S", PosId = "1", ReceiptNr = 1, DateTime = DateTime.Now, Items = new List<SelsaFen.ReceiptItem>() } }));
                // The stack trace names the Python script, so the .NET exception still shows where
                // the error was raised.
                Assert.Contains("SelsaFen.py", error.StackTrace);
            }
        }

        [Fact]
        public void ReraiseFallsBackAlongMro()
        {
            // Assert.Throws matches the exact type, so the result must be the binding's own
            // Exception class, not a subclass, and Value still holds "k".
            var e = Assert.Throws<PythonError>(() => PythonError.Reraise(
                new List<string> { "KeyError", "LookupError", "Exception" }, "k", new List<StackFrame>()));
            Assert.Equal("k", e.Value);
        }

        [Fact]
        public void FiscalSessionDisposedUnacknowledgedIsCancelled()
        {
            var session = new PofpSessionFactory().Create().CreateFiscalSession(new CreateFiscalSessionRequest { PaymentUuid = Guid.NewGuid() }).Session;
            // Disposed without acknowledgement; reading afterwards must fail with a ValueError
            // whose message says the session was cancelled.
            session.Dispose();
            Assert.Contains("cancelled", Assert.Throws<ValueError>(() => session.ReadTransaction(new ReadTransactionRequest())).Message);
        }
    }
}
