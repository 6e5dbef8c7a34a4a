/*
 * What the age verification screen needs: only the cancellation (the customer's age confirmed elsewhere) and the attendant check.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    public class AgeVerificationConfiguration : DialogConfiguration
    {

        /// <summary>
        /// Private, so instances come only from Builder.Build; both values are handed unchanged to
        /// DialogConfiguration.
        /// </summary>
        private AgeVerificationConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            /// <summary>
            /// When WithCancellationToken is not called, this stays default(CancellationToken),
            /// which can never be cancelled.
            /// </summary>
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            /// <summary>
            /// Each call makes a new instance from the values set so far, so one builder can be
            /// reused, and values left unset keep their defaults.
            /// </summary>
            public AgeVerificationConfiguration Build()
            {
                return new AgeVerificationConfiguration(cancellationToken, verificationDetails);
            }
        }
    }
}
