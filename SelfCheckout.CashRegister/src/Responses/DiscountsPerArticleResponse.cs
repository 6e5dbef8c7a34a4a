/*
 * Response giving a discount total and, for each discounted article, its name, price, discount
 * total and the individual named discounts behind it.
 */
using System;
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Responses
{
    public class DiscountsPerArticleResponse : Response
    {
        public Int64 TotalDiscount { get; set; }


        public List<DiscountedArticle> DiscountedArticles { get; set; }
    }

    public class DiscountedArticle
    {
        public String Name { get; set; }
        public Int64 Price { get; set; }
        public Int64 TotalDiscount { get; set; }

        public List<DiscountPerArticle> Discounts { get; set; }
    }

    /// <summary>
    /// One named discount and its value, listed under a discounted article.
    /// </summary>
    public class DiscountPerArticle
    {
        public String DiscountName { get; set; }

        public Int64 DiscountValue { get; set; }
    }
}
