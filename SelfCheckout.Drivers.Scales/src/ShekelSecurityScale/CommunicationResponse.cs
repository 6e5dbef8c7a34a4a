/*
 * Raw reply bytes from the port with the outcome status of the exchange.
 */
namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    public class CommunicationResponse
    {
        public byte[] Data { get; set; }

        public CommunicationStatus Status { get; set; }
    }
}
