/*
 * The input screens IModalDialogService.ShowInputDialog opens, each under its screen id, built from
 * the dialog's configuration (and the attendant session, where the dialog needs one).
 */
using System;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    /// <summary>
    /// Adapts a typed screen constructor to the untyped IInputScreenFactory. Each subclass ties one
    /// screen id to one configuration type and to a delegate that builds the screen.
    /// </summary>
    public abstract class InputScreenFactory<TConfiguration> : IInputScreenFactory where TConfiguration : DialogConfiguration
    {
        /// <summary>
        /// Takes both the configuration and the session. Subclasses whose screens don't need the
        /// session drop it in their lambda.
        /// </summary>
        private readonly Func<TConfiguration, IAttendantSession, IScreen> create;

        protected InputScreenFactory(string screenId, Func<TConfiguration, IAttendantSession, IScreen> create)
        {
            ScreenId = screenId;
            this.create = create;
        }

        public string ScreenId { get; }

        /// <summary>
        /// attendantSession defaults to null, so a caller without a session can still use every
        /// factory that ignores it.
        /// </summary>
        public IScreen Create(DialogConfiguration configuration, IAttendantSession attendantSession = null)
        {
            // The cast is not checked. A configuration of another DialogConfiguration type throws
            // InvalidCastException here, and a null configuration passes through as null.
            return create((TConfiguration)configuration, attendantSession);
        }
    }

    public class AgeVerificationViewModelFactory : InputScreenFactory<AgeVerificationConfiguration>
    {
        public AgeVerificationViewModelFactory(Func<AgeVerificationConfiguration, AgeVerificationViewModel> factory)
            : base(CommonNavigationTargets.AgeVerification, (c, s) => factory(c)) { }
    }

    /// <summary>
    /// Uses the same NumericInputConfiguration as NumericInputViewModelFactory. Only the screen id
    /// and the type of screen built tell the two apart.
    /// </summary>
    public class AlphaNumericInputViewModelFactory : InputScreenFactory<NumericInputConfiguration>
    {
        public AlphaNumericInputViewModelFactory(Func<NumericInputConfiguration, AlphaNumericInputViewModel> factory)
            : base(CommonNavigationTargets.AlphaNumericInput, (c, s) => factory(c)) { }
    }

    public class AskForLoyaltyCardViewModelFactory : InputScreenFactory<AskForLoyaltyCardConfiguration>
    {
        public AskForLoyaltyCardViewModelFactory(Func<AskForLoyaltyCardConfiguration, AskForLoyaltyCardViewModel> factory)
            : base(CommonNavigationTargets.AskForLoyaltyCardView, (c, s) => factory(c)) { }
    }

    public class NumericInputViewModelFactory : InputScreenFactory<NumericInputConfiguration>
    {
        public NumericInputViewModelFactory(Func<NumericInputConfiguration, NumericInputViewModel> factory)
            : base(CommonNavigationTargets.NumericInput, (c, s) => factory(c)) { }
    }

    public class SelectionViewModelFactory : InputScreenFactory<SelectionConfiguration>
    {
        /// <summary>
        /// The configuration and the session are both ignored, because this factory delegate takes
        /// no arguments.
        /// </summary>
        public SelectionViewModelFactory(Func<SelectionViewModel<ISelectionProvider>> factory)
            : base(CommonNavigationTargets.Selection, (c, s) => factory()) { }
    }

    public class MessageViewModelFactory : InputScreenFactory<MessageConfiguration>
    {
        /// <summary>
        /// The only factory in this set that passes the attendant session on to the screen it
        /// builds.
        /// </summary>
        public MessageViewModelFactory(Func<MessageConfiguration, IAttendantSession, MessageViewModel> factory)
            : base(CommonNavigationTargets.Message, (c, s) => factory(c, s)) { }
    }

    public class AwaitingForAttendantViewModelFactory : InputScreenFactory<AwaitingForAttendantConfiguration>
    {
        /// <summary>
        /// Every call builds a new waiting screen. Each one registers its own callback on the
        /// configuration's cancellation token.
        /// </summary>
        public AwaitingForAttendantViewModelFactory(Func<AwaitingForAttendantConfiguration, AwaitingForAttendantViewModel> factory)
            : base(CommonNavigationTargets.AwaitingForAttendant, (c, s) => factory(c)) { }
    }

    public class WeightArticleViewModelFactory : InputScreenFactory<WeightArticleConfiguration>
    {
        public WeightArticleViewModelFactory(Func<WeightArticleConfiguration, WeightArticleViewModel> factory)
            : base(CommonNavigationTargets.WeightArticle, (c, s) => factory(c)) { }
    }

    public class VisualVerificationViewModelFactory : InputScreenFactory<VisualVerificationConfiguration>
    {
        public VisualVerificationViewModelFactory(Func<VisualVerificationConfiguration, VisualVerificationViewModel> factory)
            : base(CommonNavigationTargets.VisualVerifyItem, (c, s) => factory(c)) { }
    }

    public class WelcomeMessageViewModelFactory : InputScreenFactory<WelcomeMessageConfiguration>
    {
        public WelcomeMessageViewModelFactory(Func<WelcomeMessageConfiguration, WelcomeMessageViewModel> factory)
            : base(CommonNavigationTargets.WelcomeMessage, (c, s) => factory(c)) { }
    }

    public class LoginPasswordAuthViewModelFactory : InputScreenFactory<LoginPasswordAuthConfiguration>
    {
        public LoginPasswordAuthViewModelFactory(Func<LoginPasswordAuthConfiguration, LoginPasswordAuthViewModel> factory)
            : base(CommonNavigationTargets.LoginPasswordAuth, (c, s) => factory(c)) { }
    }

    public class PaymentStatusViewModelFactory : InputScreenFactory<PaymentStatusConfiguration>
    {
        /// <summary>
        /// Registered under a string literal rather than a CommonNavigationTargets constant, so a
        /// lookup by screen id must use exactly the same text.
        /// </summary>
        public PaymentStatusViewModelFactory(Func<PaymentStatusConfiguration, PaymentStatusViewModel> factory)
            : base("PaymentStatus", (c, s) => factory(c)) { }
    }
}
