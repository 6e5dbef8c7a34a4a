/*
 * What the attendant login screen allows: login and password, and scanning an ID card where allowed.
 */
using System.Threading;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Its setters are private, so only Builder.Build fills IdScanningAllowed and Validator, after
    /// the base constructor has taken the token and the verification details.
    /// </summary>
    public class LoginPasswordAuthConfiguration : DialogConfiguration
    {
        /// <summary>
        /// False unless the builder's WithIdScanningAllowed was called; while it is false,
        /// LoginPasswordAuthViewModel ignores scanned barcodes.
        /// </summary>
        public bool IdScanningAllowed { get; private set; }

        /// <summary>
        /// May be null; the view model then accepts any credentials without checking them.
        /// </summary>
        public IInputHostViewValidator Validator { get; private set; }

        private LoginPasswordAuthConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            private bool idScanningAllowed;
            private IInputHostViewValidator validator;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            public Builder WithIdScanningAllowed() { idScanningAllowed = true; return this; }

            public Builder WithValidator(IInputHostViewValidator value) { validator = value; return this; }

            public LoginPasswordAuthConfiguration Build()
            {
                // Builder fields never set keep their defaults: a default CancellationToken that
                // never cancels, null verification details, no ID scanning and no validator.
                return new LoginPasswordAuthConfiguration(cancellationToken, verificationDetails) { IdScanningAllowed = idScanningAllowed, Validator = validator };
            }
        }
    }
}
