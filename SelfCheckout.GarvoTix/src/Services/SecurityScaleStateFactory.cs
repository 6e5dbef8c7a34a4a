/*
 * Builds the security scale states used for each step of a checkout. Every Create method returns a
 * fresh AssistedState when the level is Assisted, and for any other level a new monitoring state
 * for that step, built from the dependencies given to the constructor. The same device, event
 * aggregator and register service instances are passed to every state, so those states share them.
 * CheckItemMonitoringState alone gets the unknown weighing acceptor, and it and
 * VoidItemsMonitoringState alone get the weight management service. None of the methods reads
 * stateParams.
 */
using Caliburn.Micro;
using Core.Types;
using SelfCheckout.CashRegister;
using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using ISecurityScaleDevice = SelfCheckout.GarvoTix.Devices.SecurityScale.ISecurityScaleDevice;
using SelfCheckout.GarvoTix.States;
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.GarvoTix.Services
{
    internal class SecurityScaleStateFactory : ISecurityScaleStateFactory
    {
        /// <summary>
        /// The single device instance handed to every non-assisted state, so all of them act on the
        /// same scale.
        /// </summary>
        private readonly ISecurityScaleDevice securityScaleDevice;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Passed to every non-assisted state along with the device and the event aggregator.
        /// </summary>
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IWeightManagementService weightManagementService;
        /// <summary>
        /// Policy deciding whether an unknown weighing is accepted, for example the accept-all,
        /// reject-all, single-item-only or positive-only classes. It reaches only
        /// CheckItemMonitoringState.
        /// </summary>
        private readonly IUnknownWeighingUnmannedAcceptor unknownWeighingUnmannedAcceptor;

        /// <summary>
        /// The arguments are only stored; the NotNull attributes annotate them, and the constructor
        /// itself performs no null check.
        /// </summary>
        public SecurityScaleStateFactory(
            [NotNull] ISecurityScaleDevice securityScaleDevice,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] LorleRelRegisterService cashRegisterService,
            [NotNull] IWeightManagementService weightManagementService,
            [NotNull] IUnknownWeighingUnmannedAcceptor unknownWeighingUnmannedAcceptor
            )
        {
            this.securityScaleDevice = securityScaleDevice;
            this.eventAggregator = eventAggregator;
            this.cashRegisterService = cashRegisterService;
            this.weightManagementService = weightManagementService;
            this.unknownWeighingUnmannedAcceptor = unknownWeighingUnmannedAcceptor;
        }

        /// <summary>
        /// The default branch catches every level other than Assisted, so a new level added to
        /// SecurityLevel gets the monitoring state unless a case is added for it.
        /// </summary>
        public ISecurityScaleState CreateNoActivityState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new NoActivityState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// Same Assisted split; otherwise a ScaleNotEmptyMonitoringState built on the shared
        /// device, aggregator and register service.
        /// </summary>
        public ISecurityScaleState CreateScaleNotEmptyMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new ScaleNotEmptyMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// Same Assisted split; otherwise an UnexpectedWeightChangeMonitoringState with the three
        /// shared dependencies.
        /// </summary>
        public ISecurityScaleState CreateUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new UnexpectedWeightChangeMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// Same Assisted split; otherwise a ClearWeightMonitoringState with the three shared
        /// dependencies.
        /// </summary>
        public ISecurityScaleState CreateClearWeightMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new ClearWeightMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// The only factory method that passes all five dependencies, including the unknown
        /// weighing acceptor.
        /// </summary>
        public ISecurityScaleState CreateCheckItemMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new CheckItemMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService, weightManagementService, unknownWeighingUnmannedAcceptor);
            }
        }

        /// <summary>
        /// Same Assisted split; otherwise a ClearUnexpectedWeightChangeMonitoringState with the
        /// three shared dependencies.
        /// </summary>
        public ISecurityScaleState CreateClearUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new ClearUnexpectedWeightChangeMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// Besides the shared three, the void state also receives the weight management service,
        /// but not the acceptor.
        /// </summary>
        public ISecurityScaleState CreateVoidItemsMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new VoidItemsMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService, weightManagementService);
            }
        }

        /// <summary>
        /// Same Assisted split; otherwise an InitialBasketAcceptanceMonitoringState with the three
        /// shared dependencies.
        /// </summary>
        public ISecurityScaleState CreateInitialBasketAcceptanceMonitoringState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new InitialBasketAcceptanceMonitoringState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }

        /// <summary>
        /// Even the attendant assistance state turns into AssistedState at the Assisted level.
        /// </summary>
        public ISecurityScaleState CreateAttendantAssistanceActivityState(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new AttendantAssistanceActivityState(securityScaleDevice, eventAggregator, cashRegisterService);
            }
        }
    }
}
