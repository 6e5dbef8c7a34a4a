/*
 * Reports the 'confirm item' state by scanning the conductor's screens each time IsInState is
 * called. The factory only carries the shared conductor into each new discriminator.
 */
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class AcceptItemStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public override bool IsInState()
        {
            // Items holds every conducted screen, not just the active one, so a matching message
            // anywhere in the collection counts. OfType drops all other screen types.
            return oneActive.Items.OfType<MessageViewModel>().Any(x => x.LocalizedMessageKey == "label.ScoConfirmItem");
        }

        public AcceptItemStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, Conductor<IScreen>.Collection.OneActive oneActive)
            : base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.oneActive = oneActive;
        }
    }
    internal class AcceptItemStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;
        public string DiscriminatorName => "AcceptItem";

        /// <summary>
        /// The BeamManager argument is not used; this state is computed on request rather than
        /// pushed.
        /// </summary>
        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new AcceptItemStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, oneActive);
        }

        public AcceptItemStateDiscriminatorFactory(Conductor<IScreen>.Collection.OneActive oneActive)
        {
            this.oneActive = oneActive;
        }
    }
}
