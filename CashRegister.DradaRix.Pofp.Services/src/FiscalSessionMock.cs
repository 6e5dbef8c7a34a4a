/*
 * Fiscal session used by tests, with no device or module behind it. ReadTransaction builds the
 * same paid transaction on every call. It then counts the receipt items across all receipts and
 * compares the count with the request's limit, which decides whether the transaction or a
 * cancellation comes back. AcknowledgeFiscalTransactionEnd maps the three states of Committed to
 * console lines. The class holds no state, so calls may come in any order and any number of times.
 */
using System;
using System.Collections.Generic;
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;

namespace CashRegister.DradaRix.Pofp.Services
{
    /// <summary>
    /// Mock class implementing <see cref="IFiscalSession"/> interface to be used in tests.
    /// </summary>
    public class FiscalSessionMock : IFiscalSession
    {
        public FiscalSessionMock()
        { }

        // The mock implementation does not actually ask any devices nor service
        // that is supposed to be used in production.
        // It always returns the same fixed paid transaction containing three receipts.
        // The maximum total receipt item count given in the request is enforced.
        // Call of AcknowledgeFiscalTransactionEnd is only written to the console.
        //
        // Obviously, the integration tests must be adjusted accordingly.
        public ReadTransactionResponse ReadTransaction(ReadTransactionRequest request)
        {
            // The whole response is rebuilt on every call, so a caller that changes the returned
            // objects does not affect later calls.
            ReadTransactionResponse response = new ReadTransactionResponse
            {
                Transaction = new Transaction
                {
                    Header = new TransactionHeader
                    {
                        Uuid = new Guid("{113CE600-A0B3-11E4-8908-902B34188057}"),
                        State = TransactionState.Paid,
                        CardUuid = new Guid("{D213D9B5-D7EF-4418-B5C9-CAFBA375EB55}")
                    },
                    Receipts = new List<Receipt>
                    {
                        new Receipt
                        {
                            // In each Vat map, the key equals the VatRateFiscalCode of the summary
                            // it holds. Each TotalProductValue is the sum of Value minus Discount
                            // over the receipt's items with that fiscal code.
                            ReceiptId = "HDS1/2014-09-25_10:22:35/2/12345",
                            Items = new List<ReceiptItem>
                            {
                                new ReceiptItem
                                {
                                    // Value is Price times Quantity before the discount (2.30 ×
                                    // 2.0 = 4.60). Discount is kept apart and is taken off only in
                                    // the VAT summary totals.
                                    ProductIndex = "000123",
                                    ProductId = 123456,
                                    Name = "Coca Cola",
                                    Pkwiu = "12.34.56",
                                    VatRateFiscalCode = "1",
                                    VatRate = 23.00m,
                                    Price = 2.30m,
                                    Quantity = 2.0m,
                                    MeasureUnit = "but",
                                    // Y = 4.60 - 0.01 = 4.59
                                    Discount = 0.01m,
                                    Value = 4.60m,
                                },
                                new ReceiptItem
                                {
                                    ProductIndex = "000234",
                                    ProductId = 234567,
                                    Name = "Wieś mak",
                                    Pkwiu = "34.56.78",
                                    VatRateFiscalCode = "2",
                                    VatRate = 8.00m,
                                    Price = 5.20m,
                                    Quantity = 1.0m,
                                    MeasureUnit = "szt",
                                    // Y = 5.20 - 0.02 = 5.18
                                    Discount = 0.02m,
                                    Value = 5.20m,
                                },
                                new ReceiptItem
                                {
                                    ProductIndex = "000345",
                                    ProductId = 345678,
                                    Name = "Gazeta Wybiórcza",
                                    Pkwiu = "56.78.90",
                                    VatRateFiscalCode = "1",
                                    VatRate = 23.00m,
                                    Price = 2.20m,
                                    Quantity = 1.0m,
                                    MeasureUnit = "szt",
                                    // Y = 2.20 - 0.00 = 2.20
                                    Discount = 0.0m,
                                    Value = 2.20m,
                                },
                            },
                            // For the above receipt items VAT total is 6.79 (23%) and 5.18 (8%).
                            Vat = new Dictionary<string, VatSummary>
                            {
                                { "1", new VatSummary { VatRateFiscalCode = "1", VatRate = 23.00m, TotalProductValue = 6.79m, }},
                                { "2", new VatSummary { VatRateFiscalCode = "2", VatRate = 8.00m, TotalProductValue = 5.18m, }},
                            }
                        },
                        new Receipt
                        {
                            ReceiptId = "HDS2/2014-09-25_10:22:50/2/12346",
                            Items = new List<ReceiptItem>
                            {
                                new ReceiptItem
                                {
                                    // The second receipt repeats the first two items of the first
                                    // receipt, so the same ProductId and ProductIndex appear on
                                    // more than one receipt of one transaction.
                                    ProductIndex = "000123",
                                    ProductId = 123456,
                                    Name = "Coca Cola",
                                    Pkwiu = "12.34.56",
                                    VatRateFiscalCode = "1",
                                    VatRate = 23.00m,
                                    Price = 2.30m,
                                    Quantity = 2.0m,
                                    MeasureUnit = "but",
                                    // Y = 4.60 - 0.01 = 4.59
                                    Discount = 0.01m,
                                    Value = 4.60m,
                                },
                                new ReceiptItem
                                {
                                    ProductIndex = "000234",
                                    ProductId = 234567,
                                    Name = "Wieś mak",
                                    Pkwiu = "34.56.78",
                                    VatRateFiscalCode = "2",
                                    VatRate = 8.00m,
                                    Price = 5.20m,
                                    Quantity = 1.0m,
                                    MeasureUnit = "szt",
                                    // Y = 5.20 - 0.02 = 5.18
                                    Discount = 0.02m,
                                    Value = 5.20m,
                                },
                            },
                            // For the above receipt items VAT total is 4.59 (23%) and 5.18 (8%).
                            Vat = new Dictionary<string, VatSummary>
                            {
                                { "1", new VatSummary { VatRateFiscalCode = "1", VatRate = 23.00m, TotalProductValue = 4.59m, }},
                                { "2", new VatSummary { VatRateFiscalCode = "2", VatRate = 8.00m, TotalProductValue = 5.18m, }},
                            }
                        },
                        new Receipt
                        {
                            ReceiptId = "HDS1/2014-09-29_17:55:05/3/12345",
                            Items = new List<ReceiptItem>
                            {
                                new ReceiptItem
                                {
                                    // The third receipt has a single item under fiscal code "2",
                                    // so its Vat map holds only the "2" key.
                                    ProductIndex = "000456",
                                    ProductId = 456789,
                                    Name = "CKM",
                                    Pkwiu = "22.33.44",
                                    VatRateFiscalCode = "2",
                                    VatRate = 8.00m,
                                    Price = 2.30m,
                                    Quantity = 2.0m,
                                    MeasureUnit = "szt",
                                    // Y = 4.60 - 0.03 = 4.57
                                    Discount = 0.03m,
                                    Value = 4.60m,
                                },
                            },
                            // For the above item VAT total is 4.57 (8%).
                            Vat = new Dictionary<string, VatSummary>
                            {
                                { "2", new VatSummary { VatRateFiscalCode = "2", VatRate = 8.00m, TotalProductValue = 4.57m, }},
                            }
                        },
                    }
                },
                Message = "Transakcja oznaczona poprawnie jako zapłacona",
                Status = ResponseStatus.OK,
            };

            // The fixed transaction holds 3 + 2 + 1 = 6 items. A limit of 6 or more returns it
            // unchanged. A limit of 5 gives 6 > 5, so the cancellation response below is returned
            // instead.
            if (TotalReceiptItemCount(response.Transaction) > request.MaxTotalReceiptItemCount) {
                // The cancellation response sets no Transaction, so callers must check Status
                // before reading it.
                response = new ReadTransactionResponse
                {
                    Status = ResponseStatus.RequestCanceledByOperator,
                    Message = "Przekroczona dostępna liczba pozycji na paragonie",
                };
            }
            return response;
        }

        /// <summary>
        /// Adds up the Items counts of all receipts. It expects Receipts and every Items list to be
        /// non-null, which always holds for the transaction built above.
        /// </summary>
        private int TotalReceiptItemCount(Transaction transaction)
        {
            int cnt = 0;
            foreach (var r in transaction.Receipts) {
                cnt += r.Items.Count;
            }
            return cnt;
        }

        /// <summary>
        /// Committed is a nullable bool with three outcomes: null prints the rollback line, true
        /// prints the commit line, and false prints the cancel line.
        /// </summary>
        public void AcknowledgeFiscalTransactionEnd(AcknowledgeFiscalTransactionEndRequest request)
        {
            if (request.Committed == null)
                Console.WriteLine("  Fiscal transaction rolled back");
            else if (request.Committed == true)
                Console.WriteLine("  Fiscal transaction commited");
            else
                Console.WriteLine("  Fiscal transaction cancelled");
        }

        /// <summary>
        /// No resources are held, and an unacknowledged session needs no cleanup here.
        /// </summary>
        public void Dispose()
        { }
    }
}
