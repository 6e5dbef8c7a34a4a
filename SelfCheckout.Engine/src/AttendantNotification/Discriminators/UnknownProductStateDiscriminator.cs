/*
 * Signals the unknown-product beam state when any message screen held by the conductor has a
 * localized message key that mentions the item-not-found error type. The factory captures the
 * conductor and creates discriminators on demand. IsInState is evaluated afresh against the
 * conductor's current items on each call, and any exception during the check is logged and
 * reported as not in state.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class UnknownProductStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly ILog log = LogManager.GetLogger(typeof(UnknownProductStateDiscriminator));
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public override bool IsInState()
        {
            try
            {
                // The match is a substring test on the enum member's name, so any key containing
                // ItemNotFoundOnPosImporter counts, including a prefixed resource id; a null key
                // is treated as empty and never matches.
                return oneActive.Items.OfType<MessageViewModel>()
                    .Any(
                        x =>
                            (x.LocalizedMessageKey ?? "").Contains(ErrorType.ItemNotFoundOnPosImporter.ToString()));
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller always gets a boolean
                // instead of a thrown error.
                log.Error(ex);
                return false;
            }
        }

        public UnknownProductStateDiscriminator(
            string discriminatorName,
            int discriminatorPriority,
            string lightPattern,
            Conductor<IScreen>.Collection.OneActive oneActive) :
            base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.oneActive = oneActive;
        }
    }

    internal class UnknownProductStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;

        public string DiscriminatorName => "UnknownProduct";

        public IBeamStateDiscriminator Create(
            BeamManager beamManager,
            int discriminatorPriority,
            string lightPattern)
        {
            return new UnknownProductStateDiscriminator(
                DiscriminatorName,
                discriminatorPriority,
                lightPattern,
                oneActive);
        }

        public UnknownProductStateDiscriminatorFactory(Conductor<IScreen>.Collection.OneActive oneActive)
        {
            this.oneActive = oneActive;
        }
    }
}
