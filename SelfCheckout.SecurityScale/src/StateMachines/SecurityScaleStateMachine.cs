/*
 * Holds the security scale's current state and moves between states when a trigger is fired.
 * States are registered through configurators, and each trigger maps to exactly one state factory.
 * A configured state can list triggers it ignores while it is active. On Fire, the machine locks
 * and checks that ignore list. It then deactivates the old state, builds the new one wrapped in a
 * logging decorator, and activates it. Observers are notified outside the lock. The trigger table
 * and the current-state context are shared across calls, and reads and transitions are serialized
 * on one lock object.
 */
using log4net;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;
using SelfCheckout.SecurityScale.States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;

namespace SelfCheckout.SecurityScale.StateMachines
{
    internal class SecurityScaleStateMachine: ISecurityScaleStateMachine
    {
        /// <summary>
        /// Observers receive the machine itself after each completed transition and read
        /// CurrentState from it.
        /// </summary>
        private readonly Subject<ISecurityScaleStateMachine> currentStateChangeObservers = new Subject<ISecurityScaleStateMachine>();
        /// <summary>
        /// Filled by StateConfigurationProvider.ThatIsTriggeredBy. A single provider can appear
        /// under several triggers.
        /// </summary>
        private readonly Dictionary<SecurityScaleStateTrigger, StateConfigurationProvider> triggerHandlers = 
            new Dictionary<SecurityScaleStateTrigger, StateConfigurationProvider>();
        /// <summary>
        /// Null until the first successful Fire, so CurrentState returns null before then.
        /// </summary>
        private CurrentStateContext currentStateContext;
        private readonly object syncObject = new object();

        public ISecurityScaleState CurrentState
        {
            get
            {
                lock (syncObject)
                {
                    return currentStateContext?.CurrentState;
                }
            }
        }

        public ISecurityScaleStateConfigurator AddState(
            Func<SecurityLevel, ISecurityScaleState> stateFactory)
        {
            return new StateConfigurationProvider(stateFactory, triggerHandlers);
        }

        public void Fire(ISecurityScaleContext context, SecurityScaleStateTrigger trigger, SecurityScaleEvent @event)
        {
            // Read through CurrentState, which takes the same lock itself, before entering the
            // lock here; an empty name stands for no state yet.
            var previousStateName = CurrentState != null ? CurrentState.Name : string.Empty;
            lock (syncObject)
            {
                // An ignored trigger leaves the current state active, skips deactivation, and
                // notifies no observers.
                if (!IsTriggerPermitted(trigger))
                {
                    logger.InfoFormat("SecurityScaleStateMachine ignored <{0}> event because of state <{1}> rules", trigger, previousStateName);
                    return;
                }

                // Deactivation happens before the trigger lookup, so a trigger with no registered
                // state throws KeyNotFoundException after the old state has already been
                // deactivated.
                DeactivateCurrentState(context, @event);
                var stateConfiguration = GetStateConfiguration(trigger);
                // The factory runs with the context's current security level, so the same trigger
                // can yield a differently configured state at another level.
                var newState = new LoggingSecurityScaleState(stateConfiguration.StateFactory(context.CurrentSecurityLevel));
                ActivateState(newState, stateConfiguration, context, @event);
            }
            // Notification runs after the lock is released, so observer callbacks do not hold the
            // machine's lock.
            currentStateChangeObservers.OnNext(this);
            logger.InfoFormat("SecurityScaleStateMachine moved from state <{0}> to state <{1}> triggered by <{2}> event", previousStateName, CurrentState.Name, trigger);
        }

        public IDisposable Subscribe(IObserver<ISecurityScaleStateMachine> observer)
        {
            return currentStateChangeObservers.Subscribe(observer);
        }

        /// <summary>
        /// With no active state every trigger is allowed. Firing the current state's own trigger is
        /// allowed too, and it replaces the state with a new instance. For example, while the
        /// clear-weight state is active, UnexpectedWeightIncrease is in its ignore list and is
        /// dropped.
        /// </summary>
        private bool IsTriggerPermitted(SecurityScaleStateTrigger trigger)
        {
            return currentStateContext == null || !currentStateContext.DeactivationTriggersThatStateIgnores.Contains(trigger);
        }

        private void DeactivateCurrentState(ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            currentStateContext?.CurrentState.Deactivate(context, @event);
        }

        private StateConfigurationProvider GetStateConfiguration(SecurityScaleStateTrigger trigger)
        {
            return triggerHandlers[trigger];
        }

        /// <summary>
        /// currentStateContext is replaced only after Activate returns, so if Activate throws the
        /// context still refers to the previous state.
        /// </summary>
        private void ActivateState(ISecurityScaleState newState, StateConfigurationProvider stateConfiguration,
             ISecurityScaleContext context, SecurityScaleEvent @event)
        {
            newState.Activate(context, @event);
            // ToList takes a snapshot, so ThatIgnores calls made on the configurator afterwards do
            // not change the active state's ignore list.
            currentStateContext = new CurrentStateContext(newState, stateConfiguration.DeactivationTriggersThatStateIgnores.ToList());
        }

        /// <summary>
        /// Pairs the active state with the ignore list copied from its configuration at activation
        /// time.
        /// </summary>
        private class CurrentStateContext
        {
            public ISecurityScaleState CurrentState { get; }
            public List<SecurityScaleStateTrigger> DeactivationTriggersThatStateIgnores { get; }

            public CurrentStateContext(ISecurityScaleState currentState, List<SecurityScaleStateTrigger> deactivationTriggersThatStateIgnores)
            {
                CurrentState = currentState;
                DeactivationTriggersThatStateIgnores = deactivationTriggersThatStateIgnores;
            }
        }

        /// <summary>
        /// Doubles as the fluent configurator returned by AddState and as the stored entry that
        /// Fire reads the factory and ignore list from.
        /// </summary>
        private class StateConfigurationProvider: ISecurityScaleStateConfigurator
        {
            private readonly Dictionary<SecurityScaleStateTrigger, StateConfigurationProvider> triggerHandlers;
            public Func<SecurityLevel, ISecurityScaleState> StateFactory { get; }

            public IEnumerable<SecurityScaleStateTrigger> DeactivationTriggersThatStateIgnores => deactivationTriggersThatStateIgnores;
            private readonly List<SecurityScaleStateTrigger> deactivationTriggersThatStateIgnores = 
                new List<SecurityScaleStateTrigger>();

            public StateConfigurationProvider(Func<SecurityLevel, ISecurityScaleState> stateFactory, 
                Dictionary<SecurityScaleStateTrigger, StateConfigurationProvider> triggerHandlers)
            {
                StateFactory = stateFactory;
                this.triggerHandlers = triggerHandlers;
            }

            public ISecurityScaleStateConfigurator ThatIsTriggeredBy(SecurityScaleStateTrigger stateTrigger)
            {
                // Dictionary.Add throws ArgumentException if the trigger is already mapped, so
                // each trigger can start only one state.
                triggerHandlers.Add(stateTrigger, this);
                return this;
            }

            public ISecurityScaleStateConfigurator ThatIgnores(SecurityScaleStateTrigger stateTrigger)
            {
                deactivationTriggersThatStateIgnores.Add(stateTrigger);
                return this;
            }
        }

        private readonly ILog logger = LogManager.GetLogger(typeof(SecurityScaleStateMachine));
    }
}
