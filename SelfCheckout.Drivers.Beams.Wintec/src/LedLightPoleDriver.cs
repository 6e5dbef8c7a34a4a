/*
 * Drives a light pole of red, green and yellow diodes over a serial port, switching colors on, off
 * or blinking. Public calls return silently when no port is set, and run Initialize when the port
 * is closed. Initialize rebuilds the per-color diode lists from Diodes, opens the port and starts
 * the threads. A read thread splits incoming bytes into packets, and a processing thread hands
 * valid command responses to the notifier serving direct commands. Blinking uses one Rx interval
 * timer per diode, and a shared lock keeps ticks and blink setup from interleaving.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.LowLevelTools;
using Core.Multithreading;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;
using SelfCheckout.Drivers.Beams.Wintec.Commands;
using SelfCheckout.Drivers.Beams.Wintec.Configurations;
using SelfCheckout.Drivers.Beams.Wintec.ResponsePackets;

namespace SelfCheckout.Drivers.Beams.Wintec
{
    internal class LedLightPoleDriver : IBeamDriver, IDriver, IDisposable, IAllowDirectCommunication
    {       
        /// <summary>
        /// Guards blink setup and each blink tick, so a diode's state and the command sent for a
        /// tick stay together.
        /// </summary>
        private readonly object sync = new object();

        public void TurnOn(BeamColor beamColor)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                Initialize();
            }

            if (beamColor == BeamColor.All)
            {
                // ContinuousLight is set before the blinker is disposed, so a tick already waiting
                // on the lock skips this diode instead of switching it back.
                diodes.Values.SelectMany(l => l).ToList().ForEach(diode =>
                {
                    diode.ContinuousLight = diode.IsOn = true;
                    diode.Blinker?.Dispose();
                    commandProcessor.TurnOn(diode.Id);
                });
                return;
            }

            // Only Red, Green and Yellow lists exist, so any color other than these three and All
            // throws KeyNotFoundException here.
            diodes[beamColor].ForEach(diode =>
            {
                diode.ContinuousLight = diode.IsOn = true;
                diode.Blinker?.Dispose();
                commandProcessor.TurnOn(diode.Id);
            });
        }

        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                Initialize();
            }

            if (beamColor == BeamColor.All)
            {
                diodes.Keys.ToList().ForEach(color =>
                {
                    SetBlinker(color, blinkingTimeInMilliseconds);
                });
                return;
            }
            SetBlinker(beamColor, blinkingTimeInMilliseconds);
        }

        private void SetBlinker(BeamColor beamColor, int blinkingTimeMs)
        {
            lock (sync)
            {
                diodes[beamColor].ForEach(diode =>
                {
                    // Every diode of the color is lit at once and marked as blinking. Its old
                    // blinker is disposed first, so the previous timer stops sending commands.
                    diode.ContinuousLight = diode.IsOn = false;
                    diode.Blinker?.Dispose();
                    commandProcessor.TurnOn(diode.Id);
                });
                
                // Observable.Interval is cold, so each Subscribe below starts its own timer, and
                // the first tick comes one period after subscribing.
                var blinker = Observable
                    .Interval(TimeSpan.FromMilliseconds(blinkingTimeMs));
                diodes[beamColor].ForEach(diode =>
                {
                    diode.Blinker = blinker.Subscribe(x =>
                    {
                        lock (sync)
                        {
                            if (!diode.ContinuousLight)
                            {
                                // Tick counts start at 0. With 500 ms the diode is lit at 0 ms,
                                // off at 500, on at 1000, so one full blink takes two periods.
                                diode.IsOn = x % 2 == 1;
                                if (diode.IsOn)
                                {
                                    commandProcessor.TurnOn(diode.Id);
                                }
                                else
                                {
                                    commandProcessor.TurnOff(diode.Id);
                                }
                            }
                        }
                    });
                });
            }
        }

        public void TurnOff(BeamColor beamColor)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                Initialize();
            }

            if (beamColor == BeamColor.All)
            {
                diodes.Values.SelectMany(l => l).ToList().ForEach(diode =>
                {
                    diode.ContinuousLight = diode.IsOn = false;
                    diode.Blinker?.Dispose();
                    commandProcessor.TurnOff(diode.Id);
                });
                return;
            }
            diodes[beamColor].ForEach(diode =>
            {
                diode.ContinuousLight = diode.IsOn = false;
                diode.Blinker?.Dispose();
                commandProcessor.TurnOff(diode.Id);
            });
        }

        public void Dispose()
        {
            // Blinkers are disposed before the off command so that no later tick turns a diode
            // back on. Before the first Initialize the lists are empty, so commandProcessor is
            // never touched.
            diodes.Values.SelectMany(l => l).ToList().ForEach(diode =>
            {
                diode.Blinker?.Dispose();
                diode.ContinuousLight = diode.IsOn = false;
                commandProcessor.TurnOff(diode.Id);                
            });
            
            Port?.Dispose();
            // Abandoning the queue ends the processing thread's wait.
            responseQueue.Abandon();
        }

        public void SendCommand(string command)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                Initialize();
            }

            commandProcessor.SendDirectCommand(command);
        }

        /// <summary>
        /// Set from outside before use; while it is null, TurnOn, TurnOff, Blink and SendCommand do
        /// nothing.
        /// </summary>
        public SerialPort Port { get; set; }

        /// <summary>
        /// Read on each Initialize to build the per-color diode lists; null leaves them empty.
        /// </summary>
        public List<DiodeConfiguration> Diodes { get; set; }

        private SerialPortPollReader polling;
        /// <summary>
        /// Makes sure the processing thread and its shutdown hook are created only once, while
        /// every Initialize starts a new read thread.
        /// </summary>
        private bool threadsStarted;
        private readonly BlockingQueue<BeamResponsePacket> responseQueue = new BlockingQueue<BeamResponsePacket>();
        private readonly CommandResponsePacketNotifier commandResponseNotifier = new CommandResponsePacketNotifier();
        private BeamCommandProcessor commandProcessor;

        private readonly Dictionary<BeamColor, List<Diode>> diodes = new Dictionary<BeamColor, List<Diode>>
        {
            [BeamColor.Red] = new List<Diode>(),
            [BeamColor.Green] = new List<Diode>(),
            [BeamColor.Yellow] = new List<Diode>()
        };

        private readonly ILog log = LogManager.GetLogger(typeof(LedLightPoleDriver));

        /// <summary>
        /// IsOn is the last state sent to the diode, and Blinker is its active timer subscription,
        /// if any. ContinuousLight is true only while TurnOn keeps the diode steadily lit, and it
        /// makes blink ticks skip the diode.
        /// </summary>
        internal class Diode
        {
            public int Id { get; set; }
            public BeamColor Color { get; set; }
            public bool IsOn { get; set; }
            public bool ContinuousLight { get; set; }
            public IDisposable Blinker { get; set; }
        }

        private void Initialize()
        {
            // Old blinkers are disposed before the lists are cleared, because afterwards nothing
            // would reference them and their timers would keep sending commands.
            diodes.Values.SelectMany(l => l).ToList().ForEach(diode => diode.Blinker?.Dispose());
            diodes.Values.ToList().ForEach(l => l.Clear());
            Diodes?.ForEach(d =>
            {
                diodes[d.Color].Add(new Diode
                {
                    Id = d.Id,
                    Color = d.Color
                });
            });

            Port.Open();
            polling = new SerialPortPollReader(Port);

            if (!threadsStarted)
            {
                threadsStarted = true;
                ThreadManager.Instance.ShutdownEvent += () =>
                {
                    responseQueue.Abandon();
                };
                ThreadManager.Instance.CreateAndStartThread(ProcessDataThreadProc);
            }
            // The read thread leaves its loop once the port is closed, so each reopen needs a new
            // one.
            ThreadManager.Instance.CreateAndStartThread(ReadDataThreadProc);

            commandProcessor = new BeamCommandProcessor(Port, commandResponseNotifier);
        }

        private void ReadDataThreadProc()
        {
            try
            {
                // Bytes outside a command response are collected as garbage until an R starts a
                // new packet.
                var responsePacketBuilder = (BeamResponsePacketBuilder) new GarbageResponsePacketBuilder();
                while (ThreadManager.Instance.IsRunning && Port.IsOpen)
                {
                    var input = new byte[1];
                    var input_length = polling.Read(input, 0, 1);
                    if (input_length > 0)
                    {
                        switch (input[0])
                        {
                            // An R closes whatever was collected, even if that is empty, and
                            // starts a command packet that includes the R; an R inside a response
                            // splits it in two.
                            case (byte) 'R':
                                responseQueue.Put(responsePacketBuilder.Build());
                                responsePacketBuilder = new CommandResponsePacketBuilder();
                                break;
                        }
                        responsePacketBuilder.Append(input[0]);
                        // A line feed ends the current packet. For the bytes x, R, y, LF, the
                        // queue gets a garbage packet x, then a command packet R y LF.
                        if (input[0] == (byte) '\n')
                        {
                            responseQueue.Put(responsePacketBuilder.Build());
                            responsePacketBuilder = new GarbageResponsePacketBuilder();
                        }
                    }
                }                
            }
            catch (ThreadAbortException)
            {
            }
        }
        
        private void ProcessDataThreadProc()
        {
            try
            {
                while (ThreadManager.Instance.IsRunning)
                {
                    var responsePacket = responseQueue.Get();
                    // Every packet is logged, garbage included, but only valid command responses
                    // reach the notifier.
                    log.Info($"Response packet: {responsePacket}");
                    if (responsePacket.IsValid())
                    {
                        if (responsePacket is CommandResponsePacket)
                        {
                            ProcessScaleResponsePacket(responsePacket as CommandResponsePacket);
                        }
                    }
                }
            }
            catch (AbandonedBlockingQueueException)
            {
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void ProcessScaleResponsePacket(ResponsePackets.CommandResponsePacket commandPacket)
        {
            // The notifier waits for a registered observer, so this thread stalls while no direct
            // command is waiting.
            commandResponseNotifier.Notify(commandPacket);
        }
    }
}
