/*
 * What a message screen shows: a literal, localized or generated text, the answer options, the
 * message options (timeout, additional text, access right), whether the call-attendant button and
 * the shell menu show, and whether an attendant must confirm it.
 */
using System.Threading;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// The constructor is private, so instances come only from the nested Builder; every property
    /// is read-only outside it.
    /// </summary>
    public class MessageConfiguration : DialogConfiguration
    {
        public string Message { get; private set; }

        public string LocalizedMessageKey { get; private set; }

        public MessageGenerator GeneratedMessage { get; private set; }

        /// <summary>
        /// Stays BasicList.OK unless WithOptions replaces it.
        /// </summary>
        public BasicList Options { get; private set; } = BasicList.OK;

        public Engine.Interfaces.ShowMessageOptions ShowMessageOptions { get; private set; }

        /// <summary>
        /// Stays Auto unless the builder sets another visibility.
        /// </summary>
        public CallAttendantButtonVisibility CallAttendantButtonVisibility { get; private set; } = CallAttendantButtonVisibility.Auto;

        public bool ShellMenuHidden { get; private set; }

        private MessageConfiguration(CancellationToken cancellationToken, VerificationDetails verificationDetails)
            : base(cancellationToken, verificationDetails)
        {
        }

        public class Builder
        {
            private CancellationToken cancellationToken;
            private VerificationDetails verificationDetails;
            /// <summary>
            /// The message values go into a scratch MessageConfiguration made with
            /// CancellationToken.None and no verification. Build copies them field by field into a
            /// new instance that carries the real token and verification details, so the scratch
            /// object is never handed out. A new property must therefore also be added to the Build
            /// initializer, or it will be lost.
            /// </summary>
            private readonly MessageConfiguration values = new MessageConfiguration(CancellationToken.None, null);

            public Builder WithMessage(string message) { values.Message = message; return this; }

            public Builder WithLocalizedMessageKey(string key) { values.LocalizedMessageKey = key; return this; }

            public Builder WithGeneratedMessage(MessageGenerator generator) { values.GeneratedMessage = generator; return this; }

            public Builder WithOptions(BasicList options) { values.Options = options; return this; }

            public Builder WithShowMessageOptions(Engine.Interfaces.ShowMessageOptions options) { values.ShowMessageOptions = options; return this; }

            public Builder WithCallAttendantButtonVisibility(CallAttendantButtonVisibility visibility) { values.CallAttendantButtonVisibility = visibility; return this; }

            public Builder WithShellMenuHidden() { values.ShellMenuHidden = true; return this; }

            public Builder WithCancellationToken(CancellationToken token) { cancellationToken = token; return this; }

            /// <summary>
            /// Called with no argument or with null, this still stores a new VerificationDetails
            /// instead of null; if it is never called, verification details stay null.
            /// </summary>
            public Builder WithAttendantVerification(VerificationDetails details = null)
            {
                verificationDetails = details ?? new VerificationDetails();
                return this;
            }

            public MessageConfiguration Build()
            {
                // Nothing here checks which of Message, LocalizedMessageKey and GeneratedMessage
                // is set; all three or none may be set. Each Build returns a new object, so With
                // calls made afterwards do not change configurations already built.
                return new MessageConfiguration(cancellationToken, verificationDetails)
                {
                    Message = values.Message, LocalizedMessageKey = values.LocalizedMessageKey, GeneratedMessage = values.GeneratedMessage,
                    Options = values.Options, ShowMessageOptions = values.ShowMessageOptions,
                    CallAttendantButtonVisibility = values.CallAttendantButtonVisibility, ShellMenuHidden = values.ShellMenuHidden
                };
            }
        }
    }
}
