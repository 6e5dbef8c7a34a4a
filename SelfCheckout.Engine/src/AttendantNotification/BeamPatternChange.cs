/*
 * Message sent by BeamManager to its subscribers each time it starts a new light pattern, carrying
 * that pattern's description.
 */
using SelfCheckout.Engine.AttendantNotification.Patterns;

namespace SelfCheckout.Engine.AttendantNotification
{
    public class BeamPatternChange
    {
        public BeamPatternDescription NewPattern { get; }

        public BeamPatternChange(BeamPatternDescription newPattern)
        {
            NewPattern = newPattern;
        }
    }
}
