/*
 * Holds one article's catalogue and self-checkout rule data, and defines value equality over most
 * of it. IsLightArticle reads the weight class as text. Equals walks the properties one by one and
 * stops at the first mismatch. GetHashCode hands off to the GetHashCodeOnProperties extension.
 * ReceiptPositionDto compares and hashes its Article through these overrides.
 */
using SelfCheckout.Tools;
using System;

namespace SelfCheckout.CashRegister.Entities
{
    public class ArticleDto
    {
        public Int32 ArticleId { get; set; }

        public string ArticleName { get; set; }

        public ProductTypeCode ProductTypeCode { get; set; }

        public string SellMeasureUnitName { get; set; }
        
        public bool HighRisk { get; set; }

        public string SecurityWeightClass { get; set; }

        public Int32 WeightTolerancePermille { get; set; }

        public Int32 MinimumCustomerAge { get; set; }

        public Int32 MinimumEmployeeAge { get; set; }

        public bool VisualVerify { get; set; }

        public bool NotForScoSale { get; set; }

        public Int32 SecurityWeight { get; set; }

        public bool ScoQuantityRequired { get; set; }

        public Int64? SellPrice { get; set; }

        public String GroupIndex { get; set; }

        public bool MultiPrice { get; set; }

        public bool IsDocument { get; set; }

        /// <summary>
        /// True only for a non-empty class that lowercases to "light", so "Light" and "LIGHT"
        /// qualify and null or empty never does. The empty check comes first, so ToLower is never
        /// called on null.
        /// </summary>
        public bool IsLightArticle()
        {
            return !string.IsNullOrEmpty(SecurityWeightClass) && SecurityWeightClass.ToLower() == "light";
        }

        public override bool Equals(object obj)
        {
            var c = obj as ArticleDto;
            if (c == null) return false;
            if (!ArticleId.Equals(c.ArticleId)) return false;
            // Unlike the later string checks, a null name here does not match an empty one: null
            // against "" returns false at this line.
            if (ArticleName == null && c.ArticleName != null) return false;
            if (ArticleName != null && !ArticleName.Equals(c.ArticleName)) return false;
            if (!ProductTypeCode.Equals(c.ProductTypeCode)) return false;
            // When this side is null, null and empty are treated alike: null against "" passes
            // both checks and counts as equal.
            if (string.IsNullOrEmpty(SellMeasureUnitName) && !string.IsNullOrEmpty(c.SellMeasureUnitName)) return false;
            if (SellMeasureUnitName != null && !SellMeasureUnitName.Equals(c.SellMeasureUnitName)) return false;
            if (!HighRisk.Equals(c.HighRisk)) return false;
            if (string.IsNullOrEmpty(SecurityWeightClass) && !string.IsNullOrEmpty(c.SecurityWeightClass)) return false;
            if (SecurityWeightClass != null && !SecurityWeightClass.Equals(c.SecurityWeightClass)) return false;
            if (!WeightTolerancePermille.Equals(c.WeightTolerancePermille)) return false;
            if (!MinimumCustomerAge.Equals(c.MinimumCustomerAge)) return false;
            if (!MinimumEmployeeAge.Equals(c.MinimumEmployeeAge)) return false;
            if (!VisualVerify.Equals(c.VisualVerify)) return false;
            if (!NotForScoSale.Equals(c.NotForScoSale)) return false;
            if (!SecurityWeight.Equals(c.SecurityWeight)) return false;
            if (!ScoQuantityRequired.Equals(c.ScoQuantityRequired)) return false;
            // Two missing prices pass both checks. A set price never equals a missing one, because
            // the other side is boxed to null and Equals returns false.
            if (SellPrice == null && c.SellPrice != null) return false;
            if (SellPrice != null && !SellPrice.Equals(c.SellPrice)) return false;
            if (string.IsNullOrEmpty(GroupIndex) && !string.IsNullOrEmpty(c.GroupIndex)) return false;
            if (GroupIndex != null && !GroupIndex.Equals(c.GroupIndex)) return false;


            // MultiPrice and IsDocument are never compared, so two articles differing only in
            // those flags are equal.
            return true;
        }

        public override int GetHashCode()
        {
            return this.GetHashCodeOnProperties();
        }
    }
}
