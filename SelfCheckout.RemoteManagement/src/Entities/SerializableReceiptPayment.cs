/*
 * Carries one receipt payment (Int64 Value, payment type, name and short name) for JSON, with
 * value equality over all four properties.
 */
using Newtonsoft.Json;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.RemoteManagement.Json;
using SelfCheckout.Tools;
using System;

namespace SelfCheckout.RemoteManagement.Entities
{
    /// <summary>
    /// Newtonsoft uses ReceiptPaymentSerializerConverter for this type instead of its default
    /// property mapping.
    /// </summary>
    [JsonConverter(typeof(ReceiptPaymentSerializerConverter))]
    public class SerializableReceiptPayment
    {
        public Int64 Value { get; set; }
        public PaymentType Type { get; set; }
        public String Name { get; set; }
        public String ShortName { get; set; }

        #region Object Overrides
        public override Boolean Equals(Object obj)
        {
            var other = obj as SerializableReceiptPayment;
            if (other == null)
                return false;

            if (!Value.Equals(other.Value))
                return false;

            if (!Type.Equals(other.Type))
                return false;

            // Names match when both are null or equal under ordinal comparison; null against
            // "Cash", either way round, is unequal.
            if (this.Name == null && other.Name != null)
                return false;

            if (this.Name != null && !this.Name.Equals(other.Name))
                return false;

            if (this.ShortName == null && other.ShortName != null)
                return false;

            if (this.ShortName != null && !this.ShortName.Equals(other.ShortName))
                return false;

            return true;
        }

        public override Int32 GetHashCode() => this.GetHashCodeOnProperties();

        #endregion
    }
}
