namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects
{
    /// <summary>
    /// Handling policies are used to define whether handling of HEI vs HEI_SCANNER or POSMESSAGE messages should be
    /// performed locally or to pass event for external party.
    /// </summary>
    public abstract class IfcHandlingPolicies
    {
        /// <summary>Handling is performed locally.</summary>
        public const string LOCAL = "local";

        /// <summary>Handling said to be where initiated, that is to initiator of the event (for example companion application or simulator).</summary>
        public const string WHERE_INITIATED = "whereinitiated";
    }
}
