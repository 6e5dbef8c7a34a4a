/*
 * Creates a new NoActivityState for any security level other than Assisted, which receives an
 * AssistedState; each call returns a new instance.
 */
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.Contracts;

namespace SelfCheckout.SecurityScale.States
{
    internal class NoActivityStateFactory : ISecurityScaleStateFactory
    {
        public ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams)
        {
            switch (securityLevel)
            {
                // Reached only when securityLevel isn't Assisted.
                default:
                    return new NoActivityState();
                case SecurityLevel.Assisted:
                    return new AssistedState();
            }
        }
    }
}
