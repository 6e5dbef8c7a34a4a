/*
 * Carries one receipt line for serialization (ids, article name, Plu, amounts and article flags)
 * and defines value equality across all eleven properties, checked in declaration order.
 */
using SelfCheckout.Tools;
using System;

namespace SelfCheckout.RemoteManagement.Entities
{
    public class SerializableReceiptPosition
    {
        public String Id { get; set; }
        public String PositionNumber { get; set; }
        public String ArticleName { get; set; }
        public String Plu { get; set; }
        public Decimal Quantity { get; set; }
        public Decimal UnitPrice { get; set; }
        public Decimal PositionValue { get; set; }
        public Decimal DiscountValue { get; set; }
        public Boolean IsAgeRestrictedArticle { get; set; }
        public Boolean IsWeightedArticle { get; set; }
        public Boolean IsLightArticle { get; set; }

        #region Object Overrides

        /// <summary>
        /// Returns false at the first differing property, so the check order affects only speed,
        /// not the result.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            var other = obj as SerializableReceiptPosition;
            if (other == null)
                return false;

            // Null and empty strings stay distinct: Id null against Id "" passes this check, then
            // String.Equals(null, "") is false, so the positions are unequal.
            if (String.IsNullOrEmpty(this.Id) && !String.IsNullOrEmpty(other.Id))
                return false;

            if (!String.Equals(this.Id, other.Id))
                return false;

            if (String.IsNullOrEmpty(this.PositionNumber) && !String.IsNullOrEmpty(other.PositionNumber))
                return false;

            if (!String.Equals(this.PositionNumber, other.PositionNumber))
                return false;

            if (String.IsNullOrEmpty(this.ArticleName) && !String.IsNullOrEmpty(other.ArticleName))
                return false;

            if (!String.Equals(this.ArticleName, other.ArticleName))
                return false;

            if (String.IsNullOrEmpty(this.Plu) && !String.IsNullOrEmpty(other.Plu))
                return false;

            if (!String.Equals(this.Plu, other.Plu))
                return false;

            // Decimal.Equals compares numeric value, so a Quantity of 1.0 equals 1.00 despite the
            // different scale.
            if (!Quantity.Equals(other.Quantity))
                return false;

            if (!UnitPrice.Equals(other.UnitPrice))
                return false;

            if (!PositionValue.Equals(other.PositionValue))
                return false;

            if (!DiscountValue.Equals(other.DiscountValue))
                return false;

            // Flags compare directly; a weighted and a non-weighted position with otherwise
            // identical data are unequal.
            if (!IsAgeRestrictedArticle.Equals(other.IsAgeRestrictedArticle))
                return false;

            if (!IsWeightedArticle.Equals(other.IsWeightedArticle))
                return false;

            if (!IsLightArticle.Equals(other.IsLightArticle))
                return false;

            return true;
        }

        /// <summary>
        /// GetHashCodeOnProperties, from SelfCheckout.Tools, supplies the hash code paired with
        /// this Equals.
        /// </summary>
        public override Int32 GetHashCode() => this.GetHashCodeOnProperties();

        #endregion
    }
}
