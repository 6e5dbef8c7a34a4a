/*
 * Builds a scale state for a given security level. Extra arguments arrive as an untyped params
 * array, so the compiler cannot check their count or types.
 */
namespace SelfCheckout.SecurityScale.Contracts
{
    using SelfCheckout.SecurityScale.Configurations;

    public interface ISecurityScaleStateFactory
    {
        ISecurityScaleState Create(SecurityLevel securityLevel, params object[] stateParams);
    }
}
