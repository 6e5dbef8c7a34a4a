/*
 * Maps the security level to a new scale state: Assisted gets an AssistedState, and every other
 * level gets a CheckItemMonitoringState.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;

namespace SelfCheckout.SecurityScale.States
{
    internal class CheckItemMonitoringStateFactory : ISecurityScaleStateFactory
    {
        public ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                case SecurityLevel.Assisted:
                    return new AssistedState();

                // This also catches undefined enum values cast to SecurityLevel.
                default:
                    return new CheckItemMonitoringState();
            }
        }
    }
}
