/*
 * Builds a SecurityScaleStateMachine wired with nine states. Each state is tied to one or more
 * triggers. Each state is created lazily through the given state factory at the security level
 * current when its trigger fires.
 */
using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.StateMachines
{
    /// <summary>
    ///     Security scale state machine facade
    /// </summary>
    internal class SecurityScaleStateMachineFacade
    {
        /// <summary>
        /// Each lambda defers the factory call until Fire, so no state objects exist until a
        /// trigger arrives. The ten triggers are all distinct, so none of the ThatIsTriggeredBy
        /// calls fails on a duplicate key.
        /// </summary>
        public static SecurityScaleStateMachine Create(ISecurityScaleStateFactory stateFactory)
        {
            var securityScaleStateMachine = new SecurityScaleStateMachine();
            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateNoActivityState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.NoActivity);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateScaleNotEmptyMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.ScalesNotEmpty);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateUnexpectedWeightChangeMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.WeightReconciled);

            // While the clear-weight monitoring state is active, unexpected weight decrease or
            // increase triggers are dropped. The only effect is a log entry, and that state stays
            // active.
            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateClearWeightMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.ReceiptFinished)
                .ThatIgnores(SecurityScaleStateTrigger.UnexpectedWeightDecrease)
                .ThatIgnores(SecurityScaleStateTrigger.UnexpectedWeightIncrease);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateCheckItemMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.NewReceiptItem);

            // Both unexpected-weight triggers lead to the same state, so one configurator is
            // registered under two keys.
            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateClearUnexpectedWeightChangeMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.UnexpectedWeightDecrease)
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.UnexpectedWeightIncrease);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateVoidItemsMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.VoidReceiptItems);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateInitialBasketAcceptanceMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.InitialBasketAcceptanceRequired);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateAttendantAssistanceActivityState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.AssistanceRequired);
            
            return securityScaleStateMachine;
        }
    }
}
