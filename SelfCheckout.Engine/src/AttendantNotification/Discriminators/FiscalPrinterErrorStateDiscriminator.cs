/*
 * Reports a fiscal printer problem when any conducted MessageViewModel shows one of three
 * printer-error messages. The state is computed on each IsInState call, and the factory only
 * forwards the shared conductor.
 */
using System;
using Caliburn.Micro;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.ViewModels;
using System.Linq;
using System.Collections.Generic;

namespace SelfCheckout.Engine.AttendantNotification.Discriminators
{
    internal class FiscalPrinterErrorStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;
        /// <summary>
        /// A message matches only if its key equals one of these entries exactly, with case
        /// respected.
        /// </summary>
        private readonly string[] localizationKeys =
        {
            "ScoMessage.PrinterErrorJobWillBeRepeated",
            "PrinterErrorReceiptMustBeCancelled",
            "RepeatPrinterJobQuestion"
        };
        public override bool IsInState()
        {
            // Items is copied into a new list first, so the filtering runs over a snapshot and
            // screens added or removed meanwhile do not change the enumeration.
            var messageViewModels = new List<IScreen>(oneActive.Items).OfType<MessageViewModel>();
            // Array.IndexOf returns -1 when the key is absent, including a null
            // LocalizedMessageKey, so >= 0 means the key is one of the three.
            return messageViewModels.Any(x => Array.IndexOf(localizationKeys, x.LocalizedMessageKey) >= 0);
        }

        public FiscalPrinterErrorStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, Conductor<IScreen>.Collection.OneActive oneActive)
            : base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.oneActive = oneActive;
        }
    }
    internal class FiscalPrinterErrorStateDiscriminatorFactory : IBeamStateDiscriminatorFactory
    {
        private readonly Conductor<IScreen>.Collection.OneActive oneActive;
        public string DiscriminatorName => "FiscalPrinterError";

        public Interfaces.IBeamStateDiscriminator Create(BeamManager beamManager, int discriminatorPriority, string lightPattern)
        {
            return new FiscalPrinterErrorStateDiscriminator(DiscriminatorName, discriminatorPriority, lightPattern, oneActive);
        }

        public FiscalPrinterErrorStateDiscriminatorFactory(Conductor<IScreen>.Collection.OneActive oneActive)
        {
            this.oneActive = oneActive;
        }
    }
}
