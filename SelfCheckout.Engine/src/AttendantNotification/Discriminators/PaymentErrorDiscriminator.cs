/*
 * Reports a payment error beam state by polling the screen conductor rather than listening for
 * events. The factory captures the conductor once and passes it to each discriminator it creates.
 * IsInState then answers from the conductor's children as they are at the moment of the call.
 */
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class PaymentErrorDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public override bool IsInState()
        {
            // Checks every item the conductor holds, not only the active one, so a payment error
            // screen still counts while it sits in the background; with no items the result is
            // false.
            return oneActive.Items.OfType<PaymentErrorViewModel>().Any();
        }

        public PaymentErrorDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            Conductor<IScreen>.Collection.OneActive oneActive) :
            base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.oneActive = oneActive;
        }
    }

    internal class PaymentErrorDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public string DiscriminatorName => "PaymentError";

        public IBeamStateDiscriminator Create(
            BeamManager beamManager,
            int discriminatorPriority,
            string lightPattern)
        {
            // The beamManager argument is not used here, because this discriminator needs only the
            // conductor.
            return new PaymentErrorDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, oneActive);
        }

        public PaymentErrorDiscriminatorFactory(Conductor<IScreen>.Collection.OneActive oneActive)
        {
            this.oneActive = oneActive;
        }
    }
}
