/*
 * Runs one fiscal session: create, read, then an optional acknowledgement. The nested usings
 * dispose the session, the client and the factory in reverse order on every return path. The same
 * item limit goes into both the create and the read request.
 */
using System;
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;
using CashRegister.DradaRix.Pofp.Services;

namespace Examples
{
    // pofp python|mock <max items> commit|cancel|rollback|dispose: opens a fiscal session for a payment,
    // reads its transaction within the item limit and acknowledges it (dispose: none, Dispose cancels); a refused
    // session or read is the result (exit code 1, Dispose cancels).
    static class PofpSession
    {
        public static int Run(string[] args)
        {
            using (IPofpSessionFactory factory = args[0] == "mock" ? (IPofpSessionFactory)new PofpSessionFactoryMock() : new PofpSessionFactory())
            using (IPofpSession pofp = factory.Create())
            {
                int limit = int.Parse(args[1]);
                // Each run uses a new payment GUID.
                CreateFiscalSessionResponse created = pofp.CreateFiscalSession(new CreateFiscalSessionRequest { PaymentUuid = Guid.NewGuid(), MaxTotalReceiptItemCount = limit });
                Console.WriteLine("session: {0} {1}", created.Status, created.Message);
                // Returning here happens before the session's using, so only the client and the
                // factory are disposed.
                if (created.Status != ResponseStatus.Ok) return 1;
                using (IFiscalSession session = created.Session)
                {
                    ReadTransactionResponse read = session.ReadTransaction(new ReadTransactionRequest { MaxTotalReceiptItemCount = limit });
                    Console.WriteLine("read: {0} {1}", read.Status, read.Message);
                    if (read.Status != ResponseStatus.Ok) return 1;
                    // A null transaction prints no receipts, but the session is still acknowledged
                    // below.
                    if (read.Transaction != null)
                        foreach (Receipt receipt in read.Transaction.Receipts)
                        {
                            Console.WriteLine("  receipt {0}: {1} items", receipt.ReceiptId, receipt.Items.Count);
                            foreach (VatSummary vat in receipt.Vat.Values)
                                Console.WriteLine("    VAT {0} ({1}%): {2}", vat.VatRateFiscalCode, vat.VatRate, vat.TotalProductValue);
                        }
                    // commit gives Committed true, cancel gives false, and any other word, such as
                    // rollback, gives null.
                    if (args[2] != "dispose")
                        session.AcknowledgeFiscalTransactionEnd(new AcknowledgeFiscalTransactionEndRequest { Committed = args[2] == "commit" ? true : args[2] == "cancel" ? (bool?)false : null });
                }
            }
            return 0;
        }
    }
}
