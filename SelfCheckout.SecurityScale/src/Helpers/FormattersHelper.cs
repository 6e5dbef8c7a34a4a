/*
 * Builds the one-line article description used in security scale messages: the article name, then
 * the PLU and the quantity inside parentheses, with the weight in grams added only when it is
 * positive.
 */
using SelfCheckout.CashRegister.Entities;
using Core.Types;
using SelfCheckout.Engine.Localization;
using System.Text;

namespace SelfCheckout.SecurityScale.Helpers
{
    internal class FormattersHelper
    {
        public static string GetAsString(Article article, string articlePlu, Decimal3 quantity, int weight)
        {

            var sb = new StringBuilder();
            
            string quantityLabel = TranslationSource.Instance["SecurityScale.ScaleEvent.Label.Quantity"];
            string weightLabel = TranslationSource.Instance["SecurityScale.ScaleEvent.Label.Weight"];

            // The parenthesis opened here is closed only after the optional weight part, so a
            // weight of 0 or below gives "Name (PLU = p; label = q)", and a weight of 150 adds ";
            // label = 150g" before the closing bracket.
            sb.AppendFormat("{0} (PLU = {1}; {2} = {3}", article.ArticleName, articlePlu, quantityLabel, quantity);
            if (weight > 0)
            {
                sb.AppendFormat("; {0} = {1}g", weightLabel, weight);
            }

            sb.Append(")");

            return sb.ToString();
        }
    }
}
