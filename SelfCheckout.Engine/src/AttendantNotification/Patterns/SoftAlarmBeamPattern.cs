/*
 * Shows a soft alarm on a beam light: Start turns yellow on steadily and blinks orange, and the
 * constructor records the same two bulbs under the name softalarm as the pattern description.
 */
using System.Collections.Generic;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;

namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
	public class SoftAlarmBeamPattern : IBeamPattern
	{
		/// <summary>
		/// Used by both Start and the description, so the blink timing the two report stays
		/// identical.
		/// </summary>
		private const int BlinkingTimeInMilliseconds = 1000;
		
		public BeamPatternDescription Description { get; private set; }

		public void Start(IBeam beam)
		{
			beam.TurnOn(BeamColor.YELLOW);
			beam.Blink(BeamColor.ORANGE, BlinkingTimeInMilliseconds);
		}

		public void Stop()
		{
		}

		public SoftAlarmBeamPattern()
		{
			Description = new BeamPatternDescription("softalarm", new List<BeamPatternDescription.BeamBulbDescription>
	        {
		        new BeamPatternDescription.BeamBulbDescription(BeamColor.YELLOW),
				new BeamPatternDescription.BeamBulbDescription(BeamColor.ORANGE, BlinkingTimeInMilliseconds)
	        });
		}
	}
}
