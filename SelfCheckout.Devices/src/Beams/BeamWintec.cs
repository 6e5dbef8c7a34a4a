/*
 * Drives a red, yellow and green indicator lamp through the native WinIndicator.dll. Each public
 * call first updates the per-colour Bulb records under the sync lock. It then reads all three IsOn
 * flags and passes them to ForceLampState, which writes the whole lamp state from a thread-pool
 * item. Blinking uses one Rx interval subscription per bulb to toggle IsOn, and TurnOn or TurnOff
 * disposes that subscription. A sequence counter keeps an earlier queued write from landing after
 * a later one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using CashRegister.Base.Interfaces;
using SelfCheckout.Base.Interfaces;
using Core.Configuration;
using SelfCheckout.Devices.Interfaces.Beams;
using Core.Plugins;
using log4net;

namespace SelfCheckout.Devices.Beams
{
    class Configuration
    {
        public string    Provides { get; set; }
    }

    public class WintecBeamDevice : IBeam, IDevice, IDisposable
    {

        [DllImport("WinIndicator.dll", EntryPoint = "_SetIndicatorLamp@12")]
        private static extern void SetIndicatorLamp(UInt16 bRed, UInt16 bYellow, UInt16 bGreen);
        [DllImport("WinIndicator.dll", EntryPoint = "_SetIndicatorBeep@12")]
        private static extern void SetIndicatorBeep(UInt64 dwTimes, UInt64 dwDuration, UInt64 dwInterval = 200);

        private readonly Configuration                          configuration = new Configuration();
        /// <summary>
        /// Only these three colours have entries. Callers expand All, and any other BeamColor value
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<BeamColor, Bulb>            bulbs         = new Dictionary<BeamColor,Bulb> {
            { BeamColor.Red    , new Bulb() },
            { BeamColor.Yellow , new Bulb() },
            { BeamColor.Green  , new Bulb() }
        };
        private readonly ILog                                   logger        = LogManager.GetLogger(typeof(WintecBeamDevice));
        /// <summary>
        /// sync guards the Bulb records, while lampSync serialises the native writes and the
        /// sequence check.
        /// </summary>
        private readonly Object                                 sync          = new Object();
        private readonly Object                                 lampSync      = new Object();
        /// <summary>
        /// lampSequence counts queued writes, and appliedLampSequence is the highest one already
        /// sent to the DLL.
        /// </summary>
        private long                                            lampSequence;
        private long                                            appliedLampSequence;


        #region IDevice
        public void Init(Node node)
        {
            Autoconf.Assemble(configuration, node);
            lock (sync)
            {
                ForceLampState(false, false, false);
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                // Blinkers are disposed before the final all-off write so they schedule no further
                // ticks.
                foreach (var bulb in bulbs.Keys)
                {
                    bulbs[bulb].Blinker?.Dispose();
                    bulbs[bulb].ContinuousLight = bulbs[bulb].IsOn = false;
                }
                ForceLampState(false, false, false);
            }
        }
        #endregion

        #region IBeamDevice
        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            if (beamColor == BeamColor.All) foreach (var c in bulbs.Keys)
                    SetBlinker(c, blinkingTimeInMilliseconds);
            else SetBlinker(beamColor, blinkingTimeInMilliseconds);
        }

        public void TurnOn(BeamColor beamColor)
        {
            SwitchLamp(beamColor, true);
        }

        public void TurnOff(BeamColor beamColor)
        {
            SwitchLamp(beamColor, false);
        }
        #endregion

        /// <summary>
        /// The order red, yellow, green matches the SetIndicatorLamp arguments. Callers that
        /// already hold sync may call this because the lock is reentrant.
        /// </summary>
        public Boolean[] GetLampState()
        {
            lock (sync)
            {
                return new[] { bulbs[BeamColor.Red].IsOn, bulbs[BeamColor.Yellow].IsOn, bulbs[BeamColor.Green].IsOn };
            }
        }

        private void ForceLampState(Boolean red, Boolean orange, Boolean green)
        {
            // Example: writes 5 and 6 are queued. If 6 runs first it sets appliedLampSequence to
            // 6, so 5 sees 5 <= 6 and returns without touching the lamp.
            var sequence = Interlocked.Increment(ref lampSequence);
            ThreadPool.QueueUserWorkItem(state =>
            {
                lock (lampSync)
                {
                    if (sequence <= appliedLampSequence) return;
                    appliedLampSequence = sequence;
                    // Native failures are logged and not rethrown, since an unhandled exception on
                    // a pool thread would end the process.
                    try { SetIndicatorLamp(Convert.ToUInt16(red), Convert.ToUInt16(orange), Convert.ToUInt16(green)); }
                    catch (Exception x) { logger.Error(String.Format(
                        "Error raised by WintecIndicator.DLL for SetIndicatorLamp({0}, {1}, {2}): {3}", 
                        red, orange, green, x)); }
                }
            });
        }

        private void SwitchLamp(BeamColor beamColor, Boolean isOn)
        {
            lock (sync)
            {
                if (beamColor == BeamColor.All) foreach (var c in bulbs.Keys)
                {
                    bulbs[c].Blinker?.Dispose();
                    bulbs[c].ContinuousLight = bulbs[c].IsOn = isOn;
                }
                else
                {
                    bulbs[beamColor].Blinker?.Dispose();
                    bulbs[beamColor].ContinuousLight = bulbs[beamColor].IsOn = isOn;
                }
                // The full state is rebuilt so that colours which are still blinking keep their
                // current IsOn value in this write.
                var state = GetLampState();
                ForceLampState(state[0], state[1], state[2]);
            }
        }

        private void SetBlinker(BeamColor beamColor, int blinkingTimeMs)
        {
            lock (sync)
            {
                // The bulb starts dark with steady light cleared, so the tick check below lets the
                // blinker drive it.
                bulbs[beamColor].ContinuousLight = bulbs[beamColor].IsOn = false;
                bulbs[beamColor].Blinker?.Dispose();
                bulbs[beamColor].Blinker = 
                    Observable
                        .Interval(TimeSpan.FromMilliseconds(blinkingTimeMs))
                        .Subscribe(x =>
                        {
                            lock (sync)
                            {
                                // A tick already waiting for the lock when TurnOn set
                                // ContinuousLight leaves the bulb unchanged.
                                if (!bulbs[beamColor].ContinuousLight)
                                {
                                    // Interval yields 0, 1, 2 and so on, and odd ticks light the
                                    // bulb. With 500 ms the lamp is off at 500 ms and on at 1000
                                    // ms, so one on-off cycle takes twice blinkingTimeMs.
                                    bulbs[beamColor].IsOn = (x % 2 == 1);
                                    var state = GetLampState();
                                    ForceLampState(state[0], state[1], state[2]);
                                }
                            }
                        });
            }
        }
    }

    /// <summary>
    /// IsOn is what the lamp shows now, and ContinuousLight marks a steady TurnOn or TurnOff
    /// setting. Blinker holds the active interval subscription, or null.
    /// </summary>
    class Bulb
    {
        internal Boolean IsOn { get; set; }
        internal Boolean ContinuousLight { get; set; }
        internal IDisposable Blinker { get; set; }
    }

}
