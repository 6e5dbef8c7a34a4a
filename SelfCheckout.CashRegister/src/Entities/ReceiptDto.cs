/*
 * Carries a whole receipt, with dates, ordered positions, payments, totals, customer and
 * invoice-type flags, and gives it deep value equality. Equals compares scalars directly and hands
 * nested parts to the Equals overrides of ReceiptPositionDto, ReceiptPaymentsDto and CustomerDto.
 * So a difference in any nested field those overrides check makes two receipts unequal. The
 * constructor seeds Positions and Payments so callers can add to them at once.
 */
using System;
using SelfCheckout.Tools;
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptDto
    {
        public DateTime FiscalDate { get; set; }
        
        public List<ReceiptPositionDto> Positions { get; set; }
        
        public int TransactionNumber { get; set; }
        
        public Int64 TotalDiscountValue { get; set; }
        
        public Int64 NativePaymentTotalValue { get; set; }

        public ReceiptPaymentsDto Payments { get; set; }

        public DateTime StartDate { get; set; }

        public Int32 Id { get; set; }

        public CustomerDto Customer { get; set; }

        public bool IsEnteringPaymentAllowed { get; set; }

        public bool? VisuallyVerified { get; set; }

        public bool IsFullInvoice { get; set; }

        public bool IsSimplifiedInvoice { get; set; }

        public bool IsStandardReceipt { get; set; }

        public bool IsStandardReceiptWithNip { get; set; }

        /// <summary>
        /// Both collections start non-null, so a freshly built receipt has zero positions and an
        /// empty ReceiptPaymentsDto whose own Payments list is still null.
        /// </summary>
        public ReceiptDto()
        {
            Positions = new List<ReceiptPositionDto>();
            Payments = new ReceiptPaymentsDto();
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptDto;
            if (c == null) return false;
            // DateTime.Equals compares ticks only, so two dates with the same clock value but a
            // different Kind still match.
            if (!FiscalDate.Equals(c.FiscalDate)) return false;
            if (Positions == null && c.Positions != null) return false;
            if (Positions != null && c.Positions == null) return false;
            if (Positions != null && c.Positions != null)
            {
                // Positions are compared pairwise in list order, so the same items in a different
                // order make the receipts unequal. A null entry matches only a null entry at the
                // same index.
                if (Positions.Count != c.Positions.Count) return false;
                for(Int32 i = 0; i < Positions.Count; i++)
                {
                    if (Positions[i] == null && c.Positions[i] != null) return false;
                    if (Positions[i] != null)
                    {
                        if (!Positions[i].Equals(c.Positions[i])) return false;
                    }
                }
            }
            if (!TransactionNumber.Equals(c.TransactionNumber)) return false;
            if (!TotalDiscountValue.Equals(c.TotalDiscountValue)) return false;
            if (!NativePaymentTotalValue.Equals(c.NativePaymentTotalValue)) return false;
            if (Payments == null && c.Payments != null) return false;
            if (Payments != null && !Payments.Equals(c.Payments)) return false;
            if (!StartDate.Equals(c.StartDate)) return false;
            if (!Id.Equals(c.Id)) return false;
            if (!IsEnteringPaymentAllowed.Equals(c.IsEnteringPaymentAllowed)) return false;
            // VisuallyVerified has three states: null matches only null, and true or false must
            // match exactly.
            if (VisuallyVerified == null && c.VisuallyVerified != null) return false;
            if (VisuallyVerified != null && !VisuallyVerified.Equals(c.VisuallyVerified)) return false;
            if (!IsFullInvoice.Equals(c.IsFullInvoice)) return false;
            if (!IsSimplifiedInvoice.Equals(c.IsSimplifiedInvoice)) return false;
            if (!IsStandardReceipt.Equals(c.IsStandardReceipt)) return false;
            if (!IsStandardReceiptWithNip.Equals(c.IsStandardReceiptWithNip)) return false;
            if (Customer == null && c.Customer != null) return false;
            if (Customer != null && !Customer.Equals(c.Customer)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return this.GetHashCodeOnProperties();
        }
    }
}
