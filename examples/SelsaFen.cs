/*
 * Builds a payment request from command-line items and sends it through a session from the chosen
 * factory. A non-Ok status or a caught exception gives exit code 1, and the usings dispose the
 * session and the factory on every path.
 */
using System;
using System.Collections.Generic;
using CashRegister.DradaRix.SelsaFen.Contract.Dto;
using CashRegister.DradaRix.SelsaFen.Contract.Services;
using CashRegister.DradaRix.SelsaFen.Services;

namespace Examples
{
    // selsafen python|mock <receipt nr> <name:price:quantity>...: pays for the receipt on the customer card
    // through PpSessionFactory (python: the SelsaFen module) or PpSessionFactoryMock.
    static class SelsaFenPay
    {
        public static int Run(string[] args)
        {
            var items = new List<ReceiptItem>();
            for (int i = 2; i < args.Length; i++)
            {
                string[] p = args[i].Split(':');
                // Parsed with the current culture, so the decimal separator follows the machine's
                // settings. A missing field throws at p[1] or p[2], outside the try below, so
                // nothing here catches it.
                decimal price = decimal.Parse(p[1]), quantity = decimal.Parse(p[2]);
                // Product indexes come from the argument position, so the first item is 000002.
                // Every item gets VAT code 1 at 23%, and Value = price × quantity, e.g. 2.50 × 3 =
                // 7.50.
                items.Add(new ReceiptItem { ProductIndex = i.ToString("000000"), Name = p[0], VatRateFiscalCode = "1", VatRate = 23m, MeasureUnit = "szt", Price = price, Quantity = quantity, Value = price * quantity });
            }
            var request = new PaymentRequest { Receipt = new Receipt { SiteId = "S1", PosId = "1", ReceiptNr = int.Parse(args[1]), DateTime = DateTime.Now, Items = items } };
            using (IPpSessionFactory factory = args[0] == "mock" ? (IPpSessionFactory)new PpSessionFactoryMock() : new PpSessionFactory())
            using (IPpSession session = factory.CreateSession())
            {
                try
                {
                    PaymentResponse response = session.Pay(request);
                    Console.WriteLine("{0}: {1} (value {2})", response.Status, response.Message, response.TransactionValue);
                    if (response.Status != ResponseStatus.Ok) return 1;
                }
                catch (DradaRix.PythonBinding.Exception e)
                {
                    // The binding's exception is reported with its type, value and stack trace;
                    // other exceptions print only their message.
                    Console.WriteLine("{0}: {1}\n{2}", e.Type, e.Value, e.StackTrace);
                    return 1;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return 1;
                }
            }
            return 0;
        }
    }
}
