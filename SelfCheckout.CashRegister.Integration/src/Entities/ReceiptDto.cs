/*
 * Full receipt state: dates, transaction number and id, positions, discount and payment totals,
 * customer, the receipt or invoice kind flags, extra info and the promotion realization report.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Integration.Entities
{
    internal class ReceiptDto
    {
        public DateTime FiscalDate { get; set; }
        public List<ReceiptPositionDto> Positions { get; set; }
        public int TransactionNumber { get; set; }

        public long TotalDiscountValue { get; set; }

        public long NativePaymentTotalValue { get; set; }
        public ReceiptPaymentsDto Payments { get; set; }

        public DateTime StartDate { get; set; }
        public int Id { get; set; }

        public CustomerDto Customer { get; set; }

        public bool IsEnteringPaymentAllowed { get; set; }

        public bool IsFullInvoice { get; set; }

        public bool IsSimplifiedInvoice { get; set; }

        public bool IsStandardReceipt { get; set; }

        public bool IsStandardReceiptWithNip { get; set; }

        /// <summary>
        /// Values are typed object, so consumers must cast each entry to the type they expect.
        /// </summary>
        public Dictionary<string, object> Info { get; set; }

        public PromotionRealizationReportDto PromotionRealizationReport { get; set; }
    }
}
