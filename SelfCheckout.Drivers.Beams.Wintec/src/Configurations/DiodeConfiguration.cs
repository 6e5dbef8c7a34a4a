/*
 * One configured diode: its device id and its beam color.
 */
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Drivers.Beams.Wintec.Configurations
{
    public sealed class DiodeConfiguration
    {
        public int Id { get; set; }
        public BeamColor Color { get; set; }
    }
}
