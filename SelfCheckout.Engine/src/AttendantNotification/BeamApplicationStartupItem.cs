/*
 * Hooks the lights into application startup: nothing happens before the main window, and once it
 * is shown the BeamManager is started with the injected discriminator factories, which builds the
 * discriminators and begins periodic refreshing.
 */
using System.Collections.Generic;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Starts the lane lights once the main window is up.
    /// </summary>
    public class BeamApplicationStartupItem : IApplicationStartupItem
    {
        private readonly BeamManager beamManager;
        private readonly IEnumerable<IBeamStateDiscriminatorFactory> factories;

        public BeamApplicationStartupItem(BeamManager beamManager, IEnumerable<IBeamStateDiscriminatorFactory> factories)
        {
            this.beamManager = beamManager;
            this.factories = factories;
        }

        public void BeforeMainWindow(ApplicationStartupContext context)
        {
        }

        public void AfterMainWindow(ApplicationStartupContext context)
        {
            // The factories need distinct DiscriminatorName values, because Start keys them in a
            // dictionary and a duplicate makes it throw.
            beamManager.Start(factories);
        }
    }
}
