/*
 * Drives one beam with a light pattern taken from configuration. The config constructor turns each
 * Light into a bulb description and fixes whether the pattern pulses. Start then either lights the
 * bulbs once and returns, or queues a thread-pool loop that cycles through them. Stop ends that
 * loop through two shared values, the Stopped flag and a generation counter; Start reads both and
 * the loop checks them after every sleep.
 */
using System.Collections.Generic;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using System.Runtime.CompilerServices;
using System.Threading;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;

namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    public class BeamPattern : IBeamPattern
    {
        /// <summary>
        /// Pulse step length in milliseconds. The config constructor replaces it with
        /// PulseInMilliseconds, and only the pulsing loop reads it.
        /// </summary>
        private readonly int sleepTime = 250;
        private const int BlinkingTimeInMilliseconds = 1000;

        private readonly object _syncRoot = new object();

        public BeamPatternDescription Description { get; }

        private bool Stopped
        {
            get
            {
                lock (_syncRoot)
                {
                    return stopped;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    stopped = value;
                }
            }
        }

        private bool stopped;

        /// <summary>
        /// Incremented by each Stop. A pulsing loop remembers the value from its Start and exits
        /// once it changes.
        /// </summary>
        private int _generation;

        public BeamPattern()
        {
        }

        public BeamPattern(LightPattern lightPattern)
        {
            List<BeamPatternDescription.BeamBulbDescription> lst = new List<BeamPatternDescription.BeamBulbDescription>();

            foreach (Light light in lightPattern.Lights)
            {
                BeamColor color;

                // Names are matched case-sensitively, so "green" or any unlisted name becomes
                // BeamColor.None.
                switch (light.Color)
                {
                    case "Green":
                        color = BeamColor.Green;
                        break;
                    case "Red":
                        color = BeamColor.Red;
                        break;
                    case "Orange":
                        color = BeamColor.Orange;
                        break;
                    case "Blue":
                        color = BeamColor.Blue;
                        break;
                    case "Yellow":
                        color = BeamColor.Yellow;
                        break;
                    default:
                        color = BeamColor.None;
                        break;
                }
                // Blinking lights get the fixed 1000 ms blink time. Steady ones get 0, which the
                // description reads as not blinking.
                lst.Add(light.Blinking ? new BeamPatternDescription.BeamBulbDescription(color, BlinkingTimeInMilliseconds) : new BeamPatternDescription.BeamBulbDescription(color));
            }

            // Any non-zero pulse turns pulsing on. For example, PulseInMilliseconds 300 gives a
            // loop that holds each bulb for 300 ms, while 0 gives a steady or blinking pattern and
            // leaves sleepTime unused.
            Description = new BeamPatternDescription(lightPattern.Name, lst, lightPattern.PulseInMilliseconds != 0);
            sleepTime = lightPattern.PulseInMilliseconds;
        }

        public void Start(IBeam beam)
        {
            Stopped = false;
            // Captured before the loop is queued; Stop explains why the flag alone is not enough.
            int generation = Volatile.Read(ref _generation);
            if (Description.Pulsing)
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    while (true)
                    {
                        foreach (BeamPatternDescription.BeamBulbDescription bulb in Description.Bulbs)
                        {
                            beam.TurnOn(bulb.Color);
                            Thread.Sleep(sleepTime);
                            // The stop check sits after the sleep and before TurnOff, so a stop
                            // takes effect within one step and leaves the current bulb lit; it is
                            // not turned off here. With bulbs Green and Red at 300 ms, the cycle
                            // runs Green on, wait, Green off, Red on, wait, Red off, and repeats.
                            if (Stopped || generation != Volatile.Read(ref _generation))
                            {
                                return;
                            }
                            beam.TurnOff(bulb.Color);
                        }
                    }
                });
            }
            else
            {
                foreach (BeamPatternDescription.BeamBulbDescription bulb in Description.Bulbs)
                {
                    if (bulb.IsBlinking)
                    {
                        // Uses the class constant, which equals the time the config constructor
                        // stores for blinking bulbs.
                        beam.Blink(bulb.Color, BlinkingTimeInMilliseconds);
                    }
                    else
                    {
                        beam.TurnOn(bulb.Color);
                    }
                }
            }
        }

        public void Stop()
        {
            // The generation bump stops a quick Stop then Start from reviving an old loop. Start
            // sets Stopped back to false, but the old loop still sees its captured generation 0
            // differ from the new 1 and returns, so only the new loop keeps running.
            Interlocked.Increment(ref _generation);
            Stopped = true;
        }
    }
}
