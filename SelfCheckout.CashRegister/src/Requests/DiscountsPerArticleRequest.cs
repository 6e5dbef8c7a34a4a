/*
 * Request carrying only a message identifier for a per-article discount query.
 */
namespace SelfCheckout.CashRegister.Requests
{
    public class DiscountsPerArticleRequest
    {
        public string MessageGuid { get; set; }

    }
}
