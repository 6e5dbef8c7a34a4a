/*
 * What the "do you have a loyalty card" question needs: only its cancellation.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    public class AskForLoyaltyCardConfiguration : DialogConfiguration
    {

        /// <summary>
        /// Private, so callers must go through Builder.Build. Both values pass unchanged to
        /// DialogConfiguration.
        /// </summary>
        private AskForLoyaltyCardConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            private CancellationToken cancellationToken;
            /// <summary>
            /// Stays null when WithAttendantVerification is never called. The cancellation token
            /// likewise defaults to one that never cancels.
            /// </summary>
            private VerificationDetails verificationDetails;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            /// <summary>
            /// Builds a fresh instance on every call from the builder's current values, so repeated
            /// calls give separate objects.
            /// </summary>
            public AskForLoyaltyCardConfiguration Build()
            {
                return new AskForLoyaltyCardConfiguration(cancellationToken, verificationDetails);
            }
        }
    }
}
