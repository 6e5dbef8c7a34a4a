/*
 * Holds the check-item settings for the security scale, with defaults set in the constructor: no
 * attendant call when the scale is not empty, unknown weights handed to the auto-rejector named by
 * its type name, and non-weighing items not handled.
 */
namespace SelfCheckout.SecurityScale.Configurations
{
    using SelfCheckout.SecurityScale.Services;

    internal sealed class CheckItemBehaviorConfiguration
    {
        private const int MinIdleTimeToCallAttendant = 1000;

        private int idleTimeToCallAttendant = 1000;

        public CheckItemBehaviorConfiguration()
        {
            this.CallAttendantOnSecurityScaleNotEmptyEvent = false;
            this.UnknownWeightUnmannedAcceptor             = typeof(UnknownWeightAutoRejector).Name;
            this.UnknownWeightItemHistoryAwareAutoAcceptor = new UnknownWeightItemHistoryAwareAutoAcceptorConfiguration();
            this.IdleTimeToCallAttendant                   = MinIdleTimeToCallAttendant;
            this.HandleNonWeightingItem                    = false;
        }

        public bool CallAttendantOnSecurityScaleNotEmptyEvent { get; set; }

        public string UnknownWeightUnmannedAcceptor { get; set; }
        
        public UnknownWeightItemHistoryAwareAutoAcceptorConfiguration UnknownWeightItemHistoryAwareAutoAcceptor { get; set; }

        /// <summary>
        /// Stays at the int default of zero, because the constructor never sets it.
        /// </summary>
        public int BarcodeScannedWeighedItemsTolerance { get; set; }

        public int IdleTimeToCallAttendant
        {
            get
            {
                return this.idleTimeToCallAttendant;
            }

            set
            {
                // Any value at or below the 1000 floor is raised to it, so setting 500 or 1000
                // stores 1000, while 1500 stores 1500.
                this.idleTimeToCallAttendant = value > MinIdleTimeToCallAttendant
                                                   ? value
                                                   : MinIdleTimeToCallAttendant;
            }
        }

        public bool HandleNonWeightingItem { get; set; }
    }
}
