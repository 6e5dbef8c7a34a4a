/*
 * Screen that asks the customer to put their own bag on the bag scale, choosing its texts and an
 * optional voice prompt from why the step was started. Confirm and Cancel run the caller's
 * callback and close the screen. An active screen also closes itself once the processing behavior
 * reports that processing has stopped. When a voice prompt is set, it starts on first activation
 * through a helper that is handed this screen.
 */
using System;
using Caliburn.Micro;
using SelfCheckout.Engine;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.SecurityScale.ViewModels
{
    [NavigationTarget(SecurityScaleNavigationTargets.CustomerOwnBag)]
    internal class CustomerOwnBagViewModel : Screen
    {
        /// <summary>
        /// Unlike the constructor, the delegate has no auditoryInformation parameter, so that
        /// argument has to come from whatever resolves the factory.
        /// </summary>
        public delegate CustomerOwnBagViewModel Factory(Action onConfirm, Action onCancel, CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior, CustomerOwnBagProcessingBehavior.ProcessingType executionReason);

        public class ExecutionContext
        {
            public string MessageLocalizationResourceId { get; set; }
            public string ConfirmationLocalizationResourceId { get; set; } 
            public string CancellationLocalizationResourceId { get; set; } 
            /// <summary>
            /// Null means no voice prompt is played for this context.
            /// </summary>
            public AuditoryInformationType? AuditoryInformationResourceId { get; set; }
        }

        private readonly ICustomerAuditoryInformation auditoryInformation;
        private readonly IDisposable cancellationObserver;
        private readonly Action onConfirm;
        private readonly Action onCancel;

        public ExecutionContext DisplayContext { get; private set; }

        public CustomerOwnBagViewModel(ICustomerAuditoryInformation auditoryInformation, Action onConfirm, Action onCancel, CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior, CustomerOwnBagProcessingBehavior.ProcessingType executionReason)
        {
            this.auditoryInformation = auditoryInformation;
            this.onConfirm = onConfirm;
            this.onCancel = onCancel;
            DisplayContext = CreateExecutionContext(executionReason);
            // Kept until the screen is closed; notifications that arrive while the screen is
            // inactive are ignored.
            cancellationObserver = customerOwnBagProcessingBehavior.Subscribe(b =>
            {
                if (IsActive && !b.IsProcessing)
                {
                    TryClose();
                }
            });
        }

        public void Confirm()
        {
            onConfirm();
            TryClose();
        }

        public void Cancel()
        {
            onCancel();
            TryClose();
        }

        /// <summary>
        /// Caliburn runs OnInitialize once per screen instance, so the prompt is not replayed on
        /// later activations.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (DisplayContext.AuditoryInformationResourceId != null)
                Engine.Utils.VoiceMessageHelper.PlayAndStopOnDeactivate(auditoryInformation, this, DisplayContext.AuditoryInformationResourceId.Value);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Only a real close disposes the subscription. A deactivation that keeps the screen
            // alive leaves the self-closing in place.
            if (close)
            {
                cancellationObserver.Dispose();
            }
        }

        private ExecutionContext CreateExecutionContext(CustomerOwnBagProcessingBehavior.ProcessingType executionReason)
        {
            // Automatic gives the confirmation texts with no voice prompt. Manual and any unlisted
            // value fall back to the request texts with the spoken prompt; for example, an
            // undefined value cast from an int still yields the request context.
            switch (executionReason)
            {
                case CustomerOwnBagProcessingBehavior.ProcessingType.Automatic:
                    return CreateExecutionContextForConfirmOwnBagPlacement();
                case CustomerOwnBagProcessingBehavior.ProcessingType.Manual:
                default:
                    return CreateExecutionContextForRequestOwnBagPlacement();
            }
        }

        private ExecutionContext CreateExecutionContextForConfirmOwnBagPlacement()
        {
            return new ExecutionContext
            {
                MessageLocalizationResourceId = "SecurityScale.CustomerOwnBag.ConfirmOwnBagPlacement.Label.PutOwnBagOnBagScaleMessage",
                ConfirmationLocalizationResourceId = "SecurityScale.CustomerOwnBag.ConfirmOwnBagPlacement.Button.Confirm",
                CancellationLocalizationResourceId = "SecurityScale.CustomerOwnBag.ConfirmOwnBagPlacement.Button.Cancel",
            };
        }

        /// <summary>
        /// The only context that sets a voice prompt, so OnInitialize plays audio only on the
        /// Manual or default path.
        /// </summary>
        private ExecutionContext CreateExecutionContextForRequestOwnBagPlacement()
        {
            return new ExecutionContext
            {
                MessageLocalizationResourceId = "SecurityScale.CustomerOwnBag.RequestOwnBagPlacement.Label.PutOwnBagOnBagScaleMessage",
                ConfirmationLocalizationResourceId = "SecurityScale.CustomerOwnBag.RequestOwnBagPlacement.Button.Confirm",
                CancellationLocalizationResourceId = "SecurityScale.CustomerOwnBag.RequestOwnBagPlacement.Button.Cancel",
                AuditoryInformationResourceId = AuditoryInformationType.PutOwnBagOnBagScale 
            };
        }
    }
}
