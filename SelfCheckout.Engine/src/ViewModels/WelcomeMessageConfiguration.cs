/*
 * What the welcome screen shows at the start of a transaction: the WelcomeMessage texts and timeout.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Carries one ShowWelcomeMessage on top of the base dialog settings. Its setter is private, so
    /// only code in this class assigns it, which Builder.Build does.
    /// </summary>
    public class WelcomeMessageConfiguration : DialogConfiguration
    {
        public ShowWelcomeMessage WelcomeMessage { get; private set; }

        /// <summary>
        /// The constructor is private, so instances come only through Builder. The token and
        /// verification details pass unchanged to DialogConfiguration.
        /// </summary>
        private WelcomeMessageConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        /// <summary>
        /// A fluent builder: each With method stores its argument and returns this. Calling one
        /// twice keeps the later value. Fields that are never set arrive at Build as a default
        /// token or null.
        /// </summary>
        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            private ShowWelcomeMessage welcomeMessage;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            public Builder WithWelcomeMessage(ShowWelcomeMessage value) { welcomeMessage = value; return this; }

            public WelcomeMessageConfiguration Build()
            {
                // The WelcomeMessage reference is handed over as it is, so the configuration and
                // the builder share the same ShowWelcomeMessage instance.
                return new WelcomeMessageConfiguration(cancellationToken, verificationDetails) { WelcomeMessage = welcomeMessage };
            }
        }
    }
}
