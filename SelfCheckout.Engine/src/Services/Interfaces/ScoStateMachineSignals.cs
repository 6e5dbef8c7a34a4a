/*
 * Defines the messages sent to state-machine observers. A ScoStateChange pairs the trigger with a
 * registrator, through which receivers sign up work that the sender waits on. The two mode-change
 * classes each carry just the new mode.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
    public abstract class ScoStateChange
    {
        /// <summary>
        /// This is set once in the constructor, and the private setters keep a message unchanged
        /// after it is sent.
        /// </summary>
        public ScoStateTransitionTrigger TransitionTrigger { get; private set; }

        public IScoStateProcessingRegistrationGuard StageProcessingRegistrator { get; private set; }

        protected ScoStateChange(ScoStateTransitionTrigger transitionTrigger, IScoStateProcessingRegistrationGuard registrator)
        {
            TransitionTrigger = transitionTrigger;
            StageProcessingRegistrator = registrator;
        }
    }


    public class ScoWorkstationModeChange
    {
        public ScoWorkstationModeChange(ScoStateWorkstationMode newMode)
        {
            NewMode = newMode;
        }

        public ScoStateWorkstationMode NewMode { get; private set; }
    }

    public class ScoAttendantModeChange
    {
        public ScoAttendantModeChange(ScoStateAttendantMode newMode)
        {
            NewMode = newMode;
        }

        public ScoStateAttendantMode NewMode { get; private set; }
    }
}
