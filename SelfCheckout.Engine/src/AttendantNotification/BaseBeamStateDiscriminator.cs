/*
 * Holds a discriminator's name, priority and light pattern name, all fixed in the constructor, and
 * leaves subclasses only the question of whether the state is active right now.
 */
using SelfCheckout.Engine.AttendantNotification.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Discriminator asked by the BeamManager each time it re-evaluates the lights.
    /// </summary>
    public abstract class BaseBeamStateDiscriminator : IBeamStateDiscriminator
    {
        public string Name { get; }
        public int Priority { get; }
        public string BeamPattern { get; }

        protected BaseBeamStateDiscriminator(string discriminatorName, int discriminatorPriority, string lightPattern)
        {
            Name = discriminatorName;
            Priority = discriminatorPriority;
            BeamPattern = lightPattern;
        }

        public abstract bool IsInState();
    }
}
