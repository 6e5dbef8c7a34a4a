/*
 * Holds the security scale settings as one shared object reached through Instance, which hands
 * back what Singleton<SecurityScaleConfiguration> provides. The private constructor sets the
 * defaults, so any setting that is never overwritten keeps a usable value. The verification
 * methods default to Instant for high-risk articles and None for non-weighed ones, and the
 * security level defaults to Full. CustomerOwnBag is created up front, so its fields can be read
 * without a null check unless something later assigns null to it.
 */
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.Configurations
{
    internal class SecurityScaleConfiguration
    {
        public SecurityLevel SecurityLevel
        {
            get; set;
        }

        public int ProbeIntervalForWeightChange
        {
            get; set;
        }

        public bool AskForTareAfterLineOpened
        {
            get; set;
        }

        public bool TareScaleBeforeEveryTransaction
        {
            get; set;
        }

        public int EmptyScaleLimitInGrams
        {
            get; set;
        }

        public int EmptyScaleWaitTimeoutInSeconds
        {
            get; set;
        }

        public bool ResetScaleOnLineOpen
        {
            get; set;
        }

        public CustomerOwnBagConfiguration CustomerOwnBag
        {
            get; set;
        }

        public ArticleVerificationMethod HighRiskArticleVerification
        {
            get; set;
        }

        public ArticleVerificationMethod NonWeighedArticleVerification
        {
            get; set;
        }

        public bool HandleNonWeightingItem
        {
            get; set;
        }

        private SecurityScaleConfiguration()
        {
            ProbeIntervalForWeightChange = 5000;
            EmptyScaleLimitInGrams = 30;
            EmptyScaleWaitTimeoutInSeconds = 60;
            // Created here so that CustomerOwnBag.Enabled reads false and MaxBagWeight reads 0
            // until they are configured.
            CustomerOwnBag = new CustomerOwnBagConfiguration();
            HighRiskArticleVerification = ArticleVerificationMethod.Instant;
            NonWeighedArticleVerification = ArticleVerificationMethod.None;
            SecurityLevel = SecurityLevel.Full;
            HandleNonWeightingItem = false;
        }

        /// <summary>
        /// Adds no caching of its own; each read returns whatever the Singleton helper returns.
        /// </summary>
        public static SecurityScaleConfiguration Instance
        {
            get { return Singleton<SecurityScaleConfiguration>.Instance; }
        }
    }
}
