/*
 * Beam passes each TurnOn, Blink and TurnOff request unchanged to the IBeamDriver in Driver. Init
 * hands the beam object itself to Autoconf.Assemble along with the configuration node.
 */
using System;
using CashRegister.Base.Interfaces;
using SelfCheckout.Base.Interfaces;
using Core.Configuration;
using SelfCheckout.Devices.Interfaces.Beams;
using Core.Plugins;

namespace SelfCheckout.Devices.Beams
{
    internal class Beam : IBeam, IDevice, IDisposable
    {
        public IBeamDriver Driver { get; set; }

        public void Init(Node node)
        {
            Autoconf.Assemble(this, node);
        }

        public void TurnOn(BeamColor beamColor)
        {
            Driver.TurnOn(beamColor);
        }

        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            Driver.Blink(beamColor, blinkingTimeInMilliseconds);
        }

        public void TurnOff(BeamColor beamColor)
        {
            Driver.TurnOff(beamColor);
        }

        /// <summary>
        /// Disposal does nothing, and the driver is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
