/*
 * Delegate type that produces the next security scale state from a security level and optional
 * extra parameters.
 */
using SelfCheckout.SecurityScale.Configurations;

namespace SelfCheckout.SecurityScale.Contracts
{
    internal delegate ISecurityScaleState OnStateTransitionTriggered(
        SecurityLevel securityLevel,
        params object[] stateParams);
}
