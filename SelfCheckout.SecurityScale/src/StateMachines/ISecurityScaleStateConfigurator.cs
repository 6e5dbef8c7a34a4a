/*
 * A fluent interface that returns itself from each call, so a state can chain the triggers that
 * enter it and the triggers it ignores.
 */
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.StateMachines
{
    internal interface ISecurityScaleStateConfigurator
    {
        ISecurityScaleStateConfigurator ThatIsTriggeredBy(SecurityScaleStateTrigger stateTrigger);
        ISecurityScaleStateConfigurator ThatIgnores(SecurityScaleStateTrigger stateTrigger);
    }
}
