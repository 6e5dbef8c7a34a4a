/*
 * Plain data objects for a fiscal transaction header and a receipt item, with no behaviour of
 * their own; every member can be left unset.
 */
using System;
using System.Collections.Generic;

namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    //!----------------------------------------------------------------------
    //! Fiscal transaction header data
    public class TransactionHeader
    {
        public Guid Uuid { get; set; }
        /// <summary>
        /// Not initialised, so it is null until a caller assigns a list.
        /// </summary>
        public List<string> PrintReceiptIds { get; set; }
        public string ExternalArticleNr { get; set; }
        /// <summary>
        /// TaxId, Price, Count and Discount are nullable, so null is a distinct value from zero.
        /// </summary>
        public int? TaxId { get; set; }
        public decimal? Price { get; set; }
        public int? Count { get; set; }
        public decimal? Discount { get; set; }
        public string ArticleTitle { get; set; }
        public string OrderInfo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerAddress { get; set; }
        public Delivery Delivery { get; set; }
        public TransactionState State { get; set; }
    }

    //!----------------------------------------------------------------------
    //! Fiscal receipt item
    public class ReceiptItem
    {
        public string Name { get; set; }
        /// <summary>
        /// Comment and Paid are plain bools and read false unless set.
        /// </summary>
        public bool Comment { get; set; }
        /// <summary>
        /// ItemValue, VatRate, Count and Discount are nullable like the header's amounts, so an
        /// item can carry no value at all.
        /// </summary>
        public decimal? ItemValue { get; set; }
        public decimal? VatRate { get; set; }
        public int? Count { get; set; }
        public decimal? Discount { get; set; }
        public string ArticleGroup { get; set; }
        public bool Paid { get; set; }
    }
}
