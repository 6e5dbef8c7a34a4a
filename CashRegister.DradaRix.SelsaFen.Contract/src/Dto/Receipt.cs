/*
 * Receipt header fields plus its line items, carried inside a payment request.
 */
using System;
using System.Collections.Generic;

namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    public class Receipt
    {
        public string SiteId { get; set; }
        public DateTime DateTime { get; set; }
        public string PosId { get; set; }
        public int ReceiptNr { get; set; }
        /// <summary>
        /// Null until assigned, because no list is created here.
        /// </summary>
        public List<ReceiptItem> Items { get; set; }
    }
}
