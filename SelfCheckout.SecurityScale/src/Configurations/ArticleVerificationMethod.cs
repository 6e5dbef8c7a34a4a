/*
 * Enumerates three article verification modes: None, Instant and OnPayment.
 */
namespace SelfCheckout.SecurityScale.Configurations
{
    internal enum ArticleVerificationMethod { None, Instant, OnPayment }
}
