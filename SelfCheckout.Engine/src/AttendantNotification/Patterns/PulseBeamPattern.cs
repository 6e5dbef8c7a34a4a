/*
 * Cycles the bulbs red, yellow, green, yellow on a thread-pool worker under the key pulsealarm.
 * Start queues the loop and returns at once. Stop signals the worker through a locked flag and a
 * generation counter, and the worker checks both between steps. When it exits, it leaves the last
 * bulb it lit switched on.
 */
namespace SelfCheckout.Engine.AttendantNotification.Patterns
{
    using System.Collections.Generic;
    using System.Threading;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    internal class PulseBeamPattern : IBeamPattern
    {
        /// <summary>
        /// Each step is held for this many milliseconds, so a full four-step cycle takes about 1000
        /// ms.
        /// </summary>
        private const int sleepTime = 250;
        private readonly object _syncRoot = new object();

        private bool stopped;

        /// <summary>
        /// Counts Stop calls; each worker captures the count at Start and quits once it changes.
        /// </summary>
        private int generation;

        public PulseBeamPattern()
        {
            this.Description = new BeamPatternDescription("pulsealarm", new List<BeamPatternDescription.BeamBulbDescription>
            {
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Red),
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Yellow),
                new BeamPatternDescription.BeamBulbDescription(BeamColor.Green)
            });
        }

        public BeamPatternDescription Description { get; }

        public void Start(IBeam beam)
        {
            this.Stopped = false;
            // Example: the count is 0 at Start and Stop raises it to 1. A new Start then clears
            // the flag and captures 1, but the old worker still holds 0 and returns.
            int started = Volatile.Read(ref this.generation);
            ThreadPool.QueueUserWorkItem(state =>
            {
                do
                {
                    // Yellow is turned off first because the previous cycle ends with yellow lit.
                    beam.TurnOff(BeamColor.Yellow);
                    beam.TurnOn(BeamColor.Red);
                    Thread.Sleep(sleepTime);

                    // This check runs after each sleep, so a stop takes effect within about 250
                    // ms.
                    if (this.Stopped || started != Volatile.Read(ref this.generation))
                    {
                        return;
                    }

                    beam.TurnOff(BeamColor.Red);
                    beam.TurnOn(BeamColor.Yellow);
                    Thread.Sleep(sleepTime);

                    if (this.Stopped || started != Volatile.Read(ref this.generation))
                    {
                        return;
                    }

                    beam.TurnOff(BeamColor.Yellow);
                    beam.TurnOn(BeamColor.Green);
                    Thread.Sleep(sleepTime);

                    if (this.Stopped || started != Volatile.Read(ref this.generation))
                    {
                        return;
                    }

                    beam.TurnOff(BeamColor.Green);
                    beam.TurnOn(BeamColor.Yellow);
                    Thread.Sleep(sleepTime);
                } while (!this.Stopped && started == Volatile.Read(ref this.generation));
            });
        }

        public void Stop()
        {
            // The bulbs are not touched here; the worker notices the change at its next check.
            Interlocked.Increment(ref this.generation);
            this.Stopped = true;
        }

        /// <summary>
        /// Reads and writes go through the lock so the worker thread and the callers of Start and
        /// Stop share one value.
        /// </summary>
        private bool Stopped
        {
            get
            {
                lock (this._syncRoot)
                {
                    return this.stopped;
                }
            }
            set
            {
                lock (this._syncRoot)
                {
                    this.stopped = value;
                }
            }
        }
    }
}
