using SelfCheckout.SecurityScale.Interfaces;

namespace SelfCheckout.SecurityScale.StateMachines
{
    /// <summary>
    ///     Security scale state machine facade
    /// </summary>
    internal class SecurityScaleStateMachineFacade
    {
        public static SecurityScaleStateMachine Create(ISecurityScaleStateFactory stateFactory)
        {
            var securityScaleStateMachine = new SecurityScaleStateMachine();
            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateNoActivityState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.NoActivityDetected);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateScaleNotEmptyMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.NewItemAdded);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateUnexpectedWeightChangeMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.UnexpectedWeightChangeObserved);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateClearWeightMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.ResetTriggered)
                .ThatIgnores(SecurityScaleStateTrigger.UnexpectedWeightChangeIgnored)
                .ThatIgnores(SecurityScaleStateTrigger.ItemWeightMatchDetected);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateCheckItemMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.ItemWeightMismatchDetected);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateClearUnexpectedWeightChangeMonitoringState(lvl))
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.UnexpectedWeightChangeIgnored)
                    .ThatIsTriggeredBy(SecurityScaleStateTrigger.ItemWeightMatchDetected);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateVoidItemsMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.ItemRemovalTriggered);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateInitialBasketAcceptanceMonitoringState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.InitialBasketAccepted);

            securityScaleStateMachine
                .AddState(lvl => stateFactory.CreateAttendantAssistanceActivityState(lvl))
                .ThatIsTriggeredBy(SecurityScaleStateTrigger.WeightCheckTriggered);
            
            return securityScaleStateMachine;
        }
    }
}
