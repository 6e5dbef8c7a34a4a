/*
 * Describes one receipt line, with PLU codes, type, article, quantity, prices and extra Info.
 * ReceiptDto and ReceiptEntryDto compare these position by position. Equals checks the identity
 * fields and amounts. GetHashCode folds the same fields into an int and also stores the result in
 * the public hash field.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Tools;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptPositionDto
    {
        /// <summary>
        /// Overwritten on every GetHashCode call, which also sets isHashSet to true.
        /// </summary>
        public int hash = 0;
        public bool isHashSet = false;

        public string Plu { get; set; }

        public string FullPlu { get; set; }

        public ReceiptPositionType Type { get; set; }

        public ArticleDto Article { get; set; }

        public Int64 Quantity { get; set; }

        public Int64 UnitPrice { get; set; }
        
        public Int64 PositionValue { get; set; }
        
        public Int64 DiscountValue { get; set; }
        
        public bool IsWeightedOrValuePosition { get; set; }

        public Dictionary<string, object> Info { get; set; }

        public ReceiptPositionDto()
        {
            // Article starts as an empty ArticleDto rather than null, so the Article checks in
            // Equals and GetHashCode take the non-null branch by default; Info stays null.
            Article = new ArticleDto();
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptPositionDto;
            if (c == null) { return false; }
            if (string.IsNullOrEmpty(Plu) && !string.IsNullOrEmpty(c.Plu)) { return false; }
            if (Plu != null && !Plu.Equals(c.Plu)) { return false; }
            if (string.IsNullOrEmpty(FullPlu) && !string.IsNullOrEmpty(c.FullPlu)) { return false; }
            if (FullPlu != null && !FullPlu.Equals(c.FullPlu)) { return false; }
            if (!Type.Equals(c.Type)) { return false; }
            if (Article == null && c.Article != null) { return false; }
            if (Article != null && !Article.Equals(c.Article)) { return false; }
            if (!Quantity.Equals(c.Quantity)) { return false; }
            if (!UnitPrice.Equals(c.UnitPrice)) { return false; }
            if (!PositionValue.Equals(c.PositionValue)) { return false; }
            // DiscountValue and Info are not compared, so positions differing only in those count
            // as equal.
            if (!IsWeightedOrValuePosition.Equals(c.IsWeightedOrValuePosition)) { return false; }

            return true;
        }

        public override int GetHashCode()
        {
            this.hash = this.Type.GetHashCode();
            // Each step computes (hash * 397) ^ next, since * binds tighter than ^. For example, a
            // running hash of 1 and a Quantity of 1000 give 397 ^ 1000 = 613.
            this.hash = this.hash * 397 ^ Quantity.GetHashCode();
            this.hash = this.hash * 397 ^ UnitPrice.GetHashCode();
            this.hash = this.hash * 397 ^ PositionValue.GetHashCode();
            this.hash = this.hash * 397 ^ IsWeightedOrValuePosition.GetHashCode();
            // Null PLUs and a null Article are skipped instead of contributing a value.
            if (this.Plu != null) { this.hash = this.hash * 397 ^ Plu.GetHashCode(); }
            if (this.FullPlu != null){ this.hash = this.hash * 397 ^ FullPlu.GetHashCode(); }            
            if (Article != null) { this.hash = this.hash * 397 ^ Article.GetHashCode(); }

            this.isHashSet = true;
            return this.hash;
        }
    }
}
