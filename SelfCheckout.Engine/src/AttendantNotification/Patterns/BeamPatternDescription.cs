/*
 * Read-only description of a light pattern: a name, an ordered list of bulbs and a pulsing flag.
 * Each bulb holds a color and a blink time.
 */
using System.Collections.Generic;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    public class BeamPatternDescription
    {
        public string Name { get; }
        public IReadOnlyList<BeamBulbDescription> Bulbs { get; }
        public bool Pulsing { get; }

        public BeamPatternDescription(string name, IEnumerable<BeamBulbDescription> bulbs, bool pulsing = false)
        {
            Name = name;
            // The bulbs are copied, so later changes to the passed sequence do not alter the
            // description.
            Bulbs = new List<BeamBulbDescription>(bulbs);
            Pulsing = pulsing;
        }

        public class BeamBulbDescription
        {
            public BeamColor Color { get; }
            public int BlinkingTimeInMilliseconds { get; }
            /// <summary>
            /// A zero or negative time means a steady light, and the one-argument constructor gives
            /// 0.
            /// </summary>
            public bool IsBlinking => BlinkingTimeInMilliseconds > 0;

            public BeamBulbDescription(BeamColor color) : this(color, 0)
            {
            }

            public BeamBulbDescription(BeamColor color, int blinkingTimeInMilliseconds)
            {
                Color = color;
                BlinkingTimeInMilliseconds = blinkingTimeInMilliseconds;
            }
        }
    }
}
