/*
 * What the numeric input screen shows: the message (resource key) asking for the number.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Built only through its nested Builder, because the constructor is private.
    /// </summary>
    public class NumericInputConfiguration : DialogConfiguration
    {
        public string Message { get; private set; }

        private NumericInputConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            private string message;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            /// <summary>
            /// NumericInputViewModel copies this value into its own Message when it is created; it
            /// stays null if never set.
            /// </summary>
            public Builder WithMessage(string value) { message = value; return this; }

            public NumericInputConfiguration Build()
            {
                // Unset builder fields leave a default CancellationToken, which never cancels, and
                // null verification details.
                return new NumericInputConfiguration(cancellationToken, verificationDetails) { Message = message };
            }
        }
    }
}
