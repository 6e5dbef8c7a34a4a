/*
 * Receipt summary for the status snapshot: discount and native payment totals as 64-bit integers,
 * plus read-only lists of payments and positions.
 */
using System;
using System.Collections.ObjectModel;

namespace SelfCheckout.RemoteManagement.Entities
{
    public class SerializableReceipt
    {
        public Int64 TotalDiscountValue { get; set; }
        public Int64 NativePaymentTotalValue { get; set; }
        public ReadOnlyCollection<SerializableReceiptPayment> Payments { get; set; }
        public ReadOnlyCollection<SerializableReceiptPosition> Positions { get; set; }
    }
}
