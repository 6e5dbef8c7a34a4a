/*
 * Builds the security-scale state objects that a caller moves between, with one factory method for
 * each kind of state. Every method follows the same rule: the Assisted security level yields a new
 * AssistedState built with no dependencies, and any other level yields the named monitoring state
 * wired with the references held here. The factory keeps nothing but those readonly references.
 * Each call therefore returns a fresh instance, and all non-assisted states it builds share the
 * same configuration, event aggregator, register service and scale monitor objects.
 */
using Core.Types;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.States;
using Caliburn.Micro;
using SelfCheckout.CashRegister;

namespace SelfCheckout.SecurityScale.UniversalController.Services
{
    /// <summary>
    /// Callers choose the kind of state by method and the variant by SecurityLevel, so each method
    /// repeats the same Assisted/default split.
    /// </summary>
    internal class SecurityScaleStateFactory : ISecurityScaleStateFactory
    {
        #region Private Fields

        /// <summary>
        /// Behaviour settings handed to every non-assisted state this factory creates.
        /// </summary>
        private readonly UniversalWeighingControllerBehaviorsConfiguration configuration;

        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Held as the concrete register service class rather than an interface, and passed to
        /// every non-assisted state.
        /// </summary>
        private readonly CashRegister.LorleRelRegisterService cashRegisterService;

        /// <summary>
        /// Only the unexpected-weight-change monitoring state receives this service.
        /// </summary>
        private readonly IPaymentService paymentService;

        /// <summary>
        /// Only the check-item monitoring state receives this service.
        /// </summary>
        private readonly IWeightManagementService weightManagementService;

        /// <summary>
        /// The same monitor reference is given to every non-assisted state, so they all observe one
        /// scale.
        /// </summary>
        private readonly ScaleMonitor scaleMonitor;

        #endregion

        #region Constructors

        /// <summary>
        /// The NotNull attributes only annotate; the constructor stores each argument as given
        /// without checking it.
        /// </summary>
        public SecurityScaleStateFactory(
            [NotNull] UniversalWeighingControllerBehaviorsConfiguration configuration,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] CashRegister.LorleRelRegisterService cashRegisterService,
            [NotNull] IPaymentService paymentService,
            [NotNull] IWeightManagementService weightManagementService,
            [NotNull] ScaleMonitor scaleMonitor)
        {
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
            this.cashRegisterService = cashRegisterService;
            this.paymentService = paymentService;
            this.weightManagementService = weightManagementService;
            this.scaleMonitor = scaleMonitor;
        }

        #endregion

        #region IScaleStateFactory implementation

        public ISecurityScaleState CreateNoActivityState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            // Assisted is the only level handled specially; every other SecurityLevel value,
            // including any not listed, falls to default and gets full monitoring.
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    // AssistedState is built without arguments, so it gets none of the factory's
                    // services.
                    scaleState = new AssistedState();
                    break;
                default:
                    scaleState = new NoActivityState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        public ISecurityScaleState CreateScaleNotEmptyMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    scaleState = new ScaleNotEmptyMonitoringState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        public ISecurityScaleState CreateUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel,
            params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    // The only state built with paymentService, which gives it five dependencies
                    // instead of four.
                    scaleState = new UnexpectedWeightChangeMonitoringState(configuration, eventAggregator, cashRegisterService, paymentService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        public ISecurityScaleState CreateClearWeightMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    scaleState = new ClearWeightMonitoringState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        public ISecurityScaleState CreateCheckItemMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    // Receives weightManagementService where the unexpected-weight-change state
                    // receives paymentService.
                    scaleState = new CheckItemMonitoringState(configuration, eventAggregator, cashRegisterService, weightManagementService, scaleMonitor);
                    break;
            }
            return scaleState;
        }

        public ISecurityScaleState CreateClearUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel,
            params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    scaleState = new ClearUnexpectedWeightChangeMonitoringState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        public ISecurityScaleState CreateVoidItemsMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    // Same four shared dependencies as the no-activity and clear-weight states.
                    scaleState = new VoidItemsMonitoringState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }
        public ISecurityScaleState CreateInitialBasketAcceptanceMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    // Built only for non-assisted levels, like every monitoring state here.
                    scaleState = new InitialBasketAcceptanceMonitoringState(configuration, eventAggregator, cashRegisterService, scaleMonitor);

                    break;
            }

            return scaleState;
        }
        public ISecurityScaleState CreateAttendantAssistanceActivityState(SecurityLevel securityLevel, params object[] stateParams)
        {
            ISecurityScaleState scaleState;

            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    scaleState = new AssistedState();
                    break;
                default:
                    // Even attendant assistance falls back to AssistedState when the level is
                    // Assisted.
                    scaleState = new AttendantAssistanceActivityState(configuration, eventAggregator, cashRegisterService, scaleMonitor);
                    break;
            }

            return scaleState;
        }

        #endregion
    }
}
