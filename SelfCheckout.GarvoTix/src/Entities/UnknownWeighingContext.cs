/*
 * Bundles an unknown weighing value with the scale item, the add request and the device settings
 * it relates to, as one read-only object.
 */
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;

using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.GarvoTix.Entities
{
    public class UnknownWeighingContext
    {
        /// <summary>
        /// Every property is get-only and set in the constructor, so a context cannot change after
        /// it is built.
        /// </summary>
        public int UnknownWeighing { get; }       
        
        public SecurityScaleItem Item { get; }
        
        public SignalItemAddRequest AddRequest { get; }
        
        public SecurityScaleDeviceSettings Settings { get; }
        
        public UnknownWeighingContext(int unknownWeighing, SecurityScaleItem item, SignalItemAddRequest addRequest, SecurityScaleDeviceSettings settings)
        {
            UnknownWeighing = unknownWeighing;
            Item = item;
            AddRequest = addRequest;
            Settings = settings;
        }
    }
}
