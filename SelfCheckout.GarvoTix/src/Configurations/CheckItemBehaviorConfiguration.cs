/*
 * Holds check-item behavior settings for the security scale. The constructor sets the defaults: no
 * attendant call on a scale-not-empty event, the auto-rejector as the unmanned acceptor, a new
 * history-aware acceptor section, and an idle time of 1000.
 */
namespace SelfCheckout.GarvoTix.Configurations
{
    using SelfCheckout.GarvoTix.Services;

    internal sealed class CheckItemBehaviorConfiguration
    {
        private const int MinIdleTimeToCallAttendant = 1000;

        private int idleTimeToCallAttendant = MinIdleTimeToCallAttendant;

        public CheckItemBehaviorConfiguration()
        {
            this.CallAttendantOnSecurityScaleNotEmptyEvent = false;
            // Type.Name gives the bare class name, without its namespace.
            this.UnknownWeightUnmannedAcceptor = typeof(UnknownWeightAutoRejector).Name;
            this.UnknownWeightItemHistoryAwareAutoAcceptor = new UnknownWeightItemHistoryAwareAutoAcceptorConfiguration();
            this.IdleTimeToCallAttendant = MinIdleTimeToCallAttendant;
        }

        public bool CallAttendantOnSecurityScaleNotEmptyEvent { get; set; }

        public string UnknownWeightUnmannedAcceptor { get; set; }

        public UnknownWeightItemHistoryAwareAutoAcceptorConfiguration UnknownWeightItemHistoryAwareAutoAcceptor { get; set; }

        /// <summary>
        /// Has no constructor default, so it stays 0 unless set.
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
                // Enforces a floor of 1000: 500, 0 or a negative value becomes 1000, while 1500 is
                // kept.
                this.idleTimeToCallAttendant = value > MinIdleTimeToCallAttendant ? value : MinIdleTimeToCallAttendant;
            }
        }
    }
}
