/*
 * Returns a new ClearUnexpectedWeightChangeMonitoringState for any security level except Assisted,
 * which gets an AssistedState instead.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;

namespace SelfCheckout.SecurityScale.States
{
    internal class ClearUnexpectedWeightChangeMonitoringStateFactory : ISecurityScaleStateFactory
    {
        public ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                // Listing default first changes nothing: C# takes it only when the Assisted case
                // doesn't match.
                default:
                    return new ClearUnexpectedWeightChangeMonitoringState();
                case SecurityLevel.Assisted:
                    return new AssistedState();
            }
        }
    }
}
