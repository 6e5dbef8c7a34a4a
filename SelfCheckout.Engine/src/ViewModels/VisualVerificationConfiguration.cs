/*
 * What the visual verification screen shows: a message and the list of articles the attendant must look at.
 */
using System.Threading;
using Core.Resources;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Message and VerificationList have private setters, so only code inside this class assigns
    /// them; in practice that is the object initializer in Builder.Build.
    /// </summary>
    public class VisualVerificationConfiguration : DialogConfiguration
    {
        public IMultiLangString Message { get; private set; }

        public string VerificationList { get; private set; }

        /// <summary>
        /// The constructor is private, so instances come only from Builder. The token and
        /// verification details go straight to the DialogConfiguration base.
        /// </summary>
        private VisualVerificationConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        /// <summary>
        /// Each With call overwrites one field and returns the same builder, so calls chain and a
        /// repeated call keeps the last value. A field never set reaches Build as a default
        /// CancellationToken or as null.
        /// </summary>
        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            private IMultiLangString message;
            private string verificationList;

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            public Builder WithAttendantVerification(VerificationDetails details) { verificationDetails = details; return this; }

            public Builder WithMessage(IMultiLangString value) { message = value; return this; }

            public Builder WithVerificationList(string value) { verificationList = value; return this; }

            public VisualVerificationConfiguration Build()
            {
                // Each Build reads the builder's current fields, so two Builds with no change in
                // between produce equal, separate configurations.
                return new VisualVerificationConfiguration(cancellationToken, verificationDetails) { Message = message, VerificationList = verificationList };
            }
        }
    }
}
