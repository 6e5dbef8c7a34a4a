/*
 * Builds each kind of scale state for a given security level. The parameters are passed as untyped
 * params arrays, so the arguments each state expects are not checked by the compiler and must
 * match between the caller and the factory.
 */
namespace SelfCheckout.SecurityScale.Interfaces
{
  public interface ISecurityScaleStateFactory
  {
    ISecurityScaleState CreateNoActivityState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateScaleNotEmptyMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateClearWeightMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateCheckItemMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateClearUnexpectedWeightChangeMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateVoidItemsMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateInitialBasketAcceptanceMonitoringState(SecurityLevel securityLevel, params object[] stateParams);
    ISecurityScaleState CreateAttendantAssistanceActivityState(SecurityLevel securityLevel, params object[] stateParams);
  }
}
