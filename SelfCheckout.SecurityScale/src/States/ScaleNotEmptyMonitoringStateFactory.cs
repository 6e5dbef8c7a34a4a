/*
 * Maps a security level to the state used when the scale is not empty: Assisted gives an
 * AssistedState, and any other level gives a new ScaleNotEmptyMonitoringState.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;

namespace SelfCheckout.SecurityScale.States
{
    internal class ScaleNotEmptyMonitoringStateFactory : ISecurityScaleStateFactory
    {
        public ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams)
        {
            // stateParams has no effect on which state is chosen.
            switch (securityLevel)
            {
                default:
                    return new ScaleNotEmptyMonitoringState();
                case SecurityLevel.Assisted:
                    return new AssistedState();
            }
        }
    }
}
