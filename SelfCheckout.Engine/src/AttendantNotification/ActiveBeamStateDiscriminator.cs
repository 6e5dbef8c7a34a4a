/*
 * Lets outside code switch a lights state on or off: the value sits in a volatile flag that
 * IsInState reads, and each real change asks the BeamManager to re-evaluate at once instead of
 * waiting for its periodic timer.
 */
namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Discriminator whose state is set from outside; each change makes the BeamManager re-evaluate the lights.
    /// </summary>
    public abstract class ActiveBeamStateDiscriminator : BaseBeamStateDiscriminator
    {
        private readonly BeamManager beamManager;
        private volatile bool isInStateValue;

        protected ActiveBeamStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern, BeamManager beamManager)
            : base(discriminatorName, discriminatorPriority, lightPattern)
        {
            this.beamManager = beamManager;
        }

        public bool IsInStateValue
        {
            get => isInStateValue;
            set
            {
                // Writing the same value again returns here, so repeated writes cause no extra
                // Refresh calls.
                if (isInStateValue == value)
                {
                    return;
                }
                isInStateValue = value;
                // Refresh runs on the setter's thread and takes the manager's lock, so the setter
                // returns only after Refresh has finished.
                beamManager.Refresh();
            }
        }

        public override bool IsInState()
        {
            return IsInStateValue;
        }
    }
}
