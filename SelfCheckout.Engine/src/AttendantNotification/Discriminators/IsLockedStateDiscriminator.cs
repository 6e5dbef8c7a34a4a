/*
 * Reports the locked state whenever a ScoLockedViewModel is among the conductor's screens, checked
 * afresh on each IsInState call. The factory forwards only the conductor.
 */
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class IsLockedStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public override bool IsInState()
        {
            // The test is on type only and covers every conducted item, active or not. A subclass
            // of ScoLockedViewModel would also match.
            return oneActive.Items.Any(x => x is ScoLockedViewModel);
        }

        public IsLockedStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, Conductor<IScreen>.Collection.OneActive oneActive)
            : base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.oneActive = oneActive;
        }
    }
    internal class IsLockedStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;
        public string DiscriminatorName => "IsLocked";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new IsLockedStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, oneActive);
        }

        public IsLockedStateDiscriminatorFactory(Conductor<IScreen>.Collection.OneActive oneActive)
        {
            this.oneActive = oneActive;
        }
    }
}
