/*
 * Immutable article record with value equality over all eighteen constructor fields, plus two
 * helpers that classify the security weight class without regard to letter case. ArticleFactory
 * supplies a placeholder whose ids and counts are zero, strings empty, flags false and prices
 * null.
 */
namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// Article data of a receipt position or of an item look-up.
    /// </summary>
    public class Article
    {
        public int ArticleId { get; }

        public string ArticleName { get; }

        public ProductTypeCode ProductTypeCode { get; }

        public string SellMeasureUnitName { get; }

        public bool HighRisk { get; }

        public string SecurityWeightClass { get; }

        public int WeightTolerancePermille { get; }

        public int MinimumCustomerAge { get; }

        public int MinimumEmployeeAge { get; }

        public bool VisualVerify { get; }

        public bool NotForScoSale { get; }

        public int SecurityWeight { get; }

        public bool ScoQuantityRequired { get; }

        /// <summary>
        /// Prices are nullable; the lifted == in Equals treats two nulls as equal and a null as
        /// unequal to any value.
        /// </summary>
        public long? SellPrice { get; }

        public string GroupIndex { get; }

        public bool MultiPrice { get; }

        public bool IsDocument { get; }

        public long? RegularPrice { get; }

        /// <summary>
        /// True only for the class light in any letter case; IsNonWeighedArticle works the same way
        /// for nonweighed, so an article can match at most one of the two.
        /// </summary>
        public bool IsLightArticle => IsSecurityWeightClass("light");

        public bool IsNonWeighedArticle => IsSecurityWeightClass("nonweighed");

        public Article(int articleId, string articleName, ProductTypeCode productTypeCode, string sellMeasureUnitName, bool highRisk,
            string securityWeightClass, int weightTolerancePermille, int minimumCustomerAge, int minimumEmployeeAge, bool visualVerify,
            bool notForScoSale, int securityWeight, bool scoQuantityRequired, long? sellPrice, string groupIndex, bool multiPrice,
            bool isDocument, long? regularPrice)
        {
            ArticleId = articleId;
            ArticleName = articleName;
            ProductTypeCode = productTypeCode;
            SellMeasureUnitName = sellMeasureUnitName;
            HighRisk = highRisk;
            SecurityWeightClass = securityWeightClass;
            WeightTolerancePermille = weightTolerancePermille;
            MinimumCustomerAge = minimumCustomerAge;
            MinimumEmployeeAge = minimumEmployeeAge;
            VisualVerify = visualVerify;
            NotForScoSale = notForScoSale;
            SecurityWeight = securityWeight;
            ScoQuantityRequired = scoQuantityRequired;
            SellPrice = sellPrice;
            GroupIndex = groupIndex;
            MultiPrice = multiPrice;
            IsDocument = isDocument;
            RegularPrice = regularPrice;
        }

        /// <summary>
        /// The emptiness check comes first, so a null class yields false rather than an exception.
        /// The argument is compared as given, so it must already be lowercase to ever match.
        /// </summary>
        private bool IsSecurityWeightClass(string weightClass)
        {
            return !string.IsNullOrEmpty(SecurityWeightClass) && SecurityWeightClass.ToLower() == weightClass;
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null both for null and for a non-Article, and both cases are
            // unequal.
            var c = obj as Article;
            if (c == null) return false;

            return ArticleId == c.ArticleId && ArticleName == c.ArticleName && ProductTypeCode == c.ProductTypeCode
                   && SellMeasureUnitName == c.SellMeasureUnitName && HighRisk == c.HighRisk && SecurityWeightClass == c.SecurityWeightClass
                   && WeightTolerancePermille == c.WeightTolerancePermille && MinimumCustomerAge == c.MinimumCustomerAge
                   && MinimumEmployeeAge == c.MinimumEmployeeAge && VisualVerify == c.VisualVerify && NotForScoSale == c.NotForScoSale
                   && SecurityWeight == c.SecurityWeight && ScoQuantityRequired == c.ScoQuantityRequired && SellPrice == c.SellPrice
                   && GroupIndex == c.GroupIndex && MultiPrice == c.MultiPrice && IsDocument == c.IsDocument && RegularPrice == c.RegularPrice;
        }

        /// <summary>
        /// Hashes only ArticleId and ArticleName, both part of Equals, so equal articles always
        /// hash alike. * binds tighter than ^: id 5 with a null name gives 5 * 397 = 1985, XOR 0 =
        /// 1985; large ids wrap in the default unchecked arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            return ArticleId * 397 ^ (ArticleName?.GetHashCode() ?? 0);
        }
    }

    public static class ArticleFactory
    {
        /// <summary>
        /// The article of a position that carries none.
        /// </summary>
        public static Article Empty => new Article(0, string.Empty, default(ProductTypeCode), string.Empty, false, string.Empty, 0, 0, 0,
            false, false, 0, false, null, string.Empty, false, false, null);
    }
}
