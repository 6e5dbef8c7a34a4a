/*
 * Groups a receipt's payment lines with the change and paid amounts, and compares two groups by
 * value. Equals checks the list first, pairing entries in order through ReceiptPaymentDto.Equals,
 * then compares the two amounts.
 */
using System;
using SelfCheckout.Tools;
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptPaymentsDto
    {
        /// <summary>
        /// No constructor fills this list, so it is null until assigned. Equals treats null as
        /// matching only another null list.
        /// </summary>
        public List<ReceiptPaymentDto> Payments { get; set; }
        
        public Int64 NativePaymentChangeValue { get; set; }
        
        public Int64 NativePaymentPaidValue { get; set; }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPaymentsDto;
            if (c == null) return false;
            if (Payments == null && c.Payments != null) return false;
            if (Payments != null && c.Payments == null) return false;
            if(Payments != null && c.Payments != null)
            {
                if (Payments.Count != c.Payments.Count) return false;
                // Order matters: payments [A, B] against [B, A] fail at index 0, even though both
                // hold the same lines.
                for(Int32 i = 0; i < Payments.Count; i++)
                {
                    if (Payments[i] == null && c.Payments[i] != null) return false;
                    if (Payments[i] != null && !Payments[i].Equals(c.Payments[i])) return false;
                }
            }
            if (!NativePaymentChangeValue.Equals(c.NativePaymentChangeValue)) return false;
            if (!NativePaymentPaidValue.Equals(c.NativePaymentPaidValue)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return this.GetHashCodeOnProperties();
        }
    }
}
