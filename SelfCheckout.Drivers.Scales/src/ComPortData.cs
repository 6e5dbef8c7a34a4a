/*
 * Holds what a serial port event handler received: the parsed response and, when the port reported
 * an error, its type.
 */
using System.IO.Ports;
using CommunicationResponse = SelfCheckout.Drivers.Scales.ShekelSecurityScale.CommunicationResponse;

namespace SelfCheckout.Drivers.Scales
{
    internal class ComPortData
    {
        public CommunicationResponse Response { get; set; }

        public SerialError? ErrorType { get; set; }
    }
}
