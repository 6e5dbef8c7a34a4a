/*
 * What the awaiting-attendant screen shows: an additional message and whether only Back is offered.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Can't be changed after it is built: the constructor is private and the properties have
    /// private setters, so the nested Builder is the only way to create one.
    /// </summary>
    public class AwaitingForAttendantConfiguration : DialogConfiguration
    {
        public string AdditionalMessage { get; private set; }

        public bool BackOnly { get; private set; }

        private AwaitingForAttendantConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            private string additionalMessage;
            private bool backOnly;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            public Builder WithAdditionalMessage(string value) { additionalMessage = value; return this; }

            /// <summary>
            /// BackOnly can only be switched on; if this is never called, it stays false.
            /// </summary>
            public Builder WithBackOnly() { backOnly = true; return this; }

            /// <summary>
            /// Any value left unset keeps its default: a token that is never cancelled, null
            /// verification details, a null message and false for BackOnly. One builder may call
            /// Build many times, and each call makes a new configuration.
            /// </summary>
            public AwaitingForAttendantConfiguration Build()
            {
                return new AwaitingForAttendantConfiguration(cancellationToken, verificationDetails) { AdditionalMessage = additionalMessage, BackOnly = backOnly };
            }
        }
    }
}
