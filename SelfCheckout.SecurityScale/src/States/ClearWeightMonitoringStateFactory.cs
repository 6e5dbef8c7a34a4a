/*
 * Builds the clear-weight state. The Assisted level gets AssistedState, every other level gets
 * ClearWeightMonitoringState, and stateParams is ignored.
 */
namespace SelfCheckout.SecurityScale.States
{
    using Configurations;

    using SecurityScale.Contracts;
    using SecurityScale.Contracts.Entities;

    internal class ClearWeightMonitoringStateFactory : ISecurityScaleStateFactory
    {
        public ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();
                default:
                    return new ClearWeightMonitoringState();
            }
        }
    }
}
