/*
 * Drives a light column and pager over a serial port by sending newline-terminated ASCII text
 * commands. Colour calls stop any blinker for that colour, then send commands while holding
 * _syncRoot. InternalTurnOn and InternalTurnOff keep one on/off flag per colour, so repeated
 * requests send nothing. ApplyPattern turns a colour into one "Lnn=rrggbb" command per LED: green
 * covers LEDs 1–4, orange 5–8 and red 9–12. The port is opened lazily on the first write, which
 * first sends CLEAR. Blinking uses Rx interval timers whose ticks alternate on and off.
 */
using log4net;
using System;
using System.IO.Ports;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using Core.Configuration.Memory;
using Core.Plugins;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Beams;
using BeamExceptionDriver = SelfCheckout.Devices.Interfaces.Beams.BeamException;

namespace SelfCheckout.Devices.Beams
{
    internal class ComAttendantNotifierDevice : IBeam, IPager
    {
        /// <summary>
        /// Serialises every port write across caller threads and blinker timer threads; Write locks
        /// it again inside, which is allowed because Monitor locks are reentrant.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Six-character values sent verbatim after "Lnn="; CreateFour repeats one four times to
        /// fill a four-LED segment.
        /// </summary>
        public static string Green = "00FF00";
        public static string Orange = "E55300";
        public static string Blank = "000000";
        public static string Red = "FF0000";

        /// <summary>
        /// Set once the port has been opened and CLEAR has been sent; nothing in this class resets
        /// it.
        /// </summary>
        private bool wasDeviceInitialized;

        readonly ILog log = LogManager.GetLogger(typeof (ComAttendantNotifierDevice));

        /// <summary>
        /// Passes configuration to Autoconf.Assemble; Port has to be set before any command is
        /// sent, because Write uses it directly.
        /// </summary>
        public void Init(Core.Configuration.Node node)
        {
            Autoconf.Assemble(this, node);
        }
        

        public SerialPort Port { get; set; }

        /// <summary>
        /// Subscriptions for running blinkers, one per colour plus one for All; null when that
        /// colour is not blinking.
        /// </summary>
        IDisposable greenBlinker;
        IDisposable orangeBlinker;
        IDisposable redBlinker;
        IDisposable allBlinker;

        /// <summary>
        /// Blinkers are stopped first so no timer tick writes to a port that is closing. Close or
        /// dispose errors are logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            DeleteBlinker(BeamColor.All);
            try
            {
                if (Port.IsOpen)
                {
                    Port.Close();
                }

                Port.Dispose();
            }
            catch
            {
                // omit, driver will try to reopen device when needed
                log.Error("Error while disposing COM port!");
            }
        }

        public void TurnOn(BeamColor beamColor)
        {
            // Stops any blinker on this colour so a later timer tick cannot turn it back off; an
            // All blinker keeps running unless All itself is requested.
            DeleteBlinker(beamColor);
            lock (_syncRoot)
            {
                InternalTurnOn(beamColor);
            }
        }

        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            DeleteBlinker(beamColor);
            // Interval ticks arrive as 0, 1, 2 and so on, with the first one after a full
            // interval. Even ticks switch the colour on and odd ticks switch it off. With 500 ms
            // the light goes on at 500 ms and off at 1000 ms, so one full cycle takes twice the
            // argument.
            var blinkingDevice = Observable.Interval(TimeSpan.FromMilliseconds(blinkingTimeInMilliseconds)).Subscribe(x =>
            {
                lock (_syncRoot)
                {
                    if (x % 2 == 1)
                    {
                        InternalTurnOff(beamColor);
                    }
                    else
                    {
                        InternalTurnOn(beamColor);
                    }
                }

            });

            // Stores the subscription so DeleteBlinker can dispose it on the next request for this
            // colour.
            switch (beamColor)
            {
                case BeamColor.Green:
                    greenBlinker = blinkingDevice;
                    break;
                case BeamColor.Orange:
                    orangeBlinker = blinkingDevice;
                    break;
                case BeamColor.Red:
                    redBlinker = blinkingDevice;
                    break;
                case BeamColor.All:
                    allBlinker = blinkingDevice;
                    break;
            }
        }

        public void TurnOff(BeamColor beamColor)
        {
            DeleteBlinker(beamColor);
            lock (_syncRoot)
            {
                InternalTurnOff(beamColor);
            }
        }

        public void SendSignal(Signal signal)
        {
            // Each time is converted to tenths of a second, rounded down and printed in
            // hexadecimal. For example, 1550 ms becomes 15 and is sent as "F". The diode number
            // and mode are sent as decimal integers.
            var text = string.Format("BEEP {0} {1:X} {2:X} {3:X} {4:X} {5}",
                signal.DiodeNumber,
                (int) Math.Floor(signal.VibratonTimeInMs/100d),
                (int) Math.Floor(signal.RestTimeInMs/100d),
                (int) Math.Floor(signal.SignalTimeInMs/100d),
                (int) Math.Floor(signal.LightTimeInMs/100d),
                (int) signal.Mode);
            lock (_syncRoot)
            {
                Write(text);
            }
        }

        void InternalTurnOn(BeamColor beamColor)
        {
            // Skips the serial traffic when the flags say this colour is already on; for All,
            // every colour has to be on.
            if (AlreadySynced(beamColor, true))
            {
                return;
            }

            switch (beamColor)
            {
                case BeamColor.Red:
                {
                    // Only the red segment (LEDs 9–12) is rewritten here; the other segments keep
                    // whatever they last received.
                    ApplyPattern(9, CreateFour(Red));
                    redOn = true;
                    break;
                }
                case BeamColor.Orange:
                {
                    ApplyPattern(5, CreateFour(Orange));
                    orangeOn = true;
                    break;
                }
                case BeamColor.Green:
                {
                    ApplyPattern(1, CreateFour(Green));
                    // Turning green on also resends the orange and red segments from their current
                    // flags, so all twelve LEDs are written.
                    ApplyPattern(5, CreateFour(orangeOn ? Orange : Blank));
                    ApplyPattern(9, CreateFour(redOn ? Red : Blank));
                    greenOn = true;
                    break;
                }
                case BeamColor.All:
                {
                        // The flags are set before the segments are written, so the conditional
                        // colours below always resolve to lit.
                        greenOn = true;
                        orangeOn = true;
                        redOn = true;
                        ApplyPattern(1, CreateFour(Green));
                        ApplyPattern(5, CreateFour(orangeOn ? Orange : Blank));
                        ApplyPattern(9, CreateFour(redOn ? Red : Blank));
                        break;
                }
            }            
        }

        void InternalTurnOff(BeamColor beamColor)
        {
            // Skips the serial traffic when the flags say this colour is already off; for All,
            // every colour has to be off.
            if (AlreadySynced(beamColor, false))
            {
                return;
            }

            switch (beamColor)
            {
                case BeamColor.Red:
                {
                    ApplyPattern(9, CreateFour(Blank));
                    redOn = false;
                    break;
                }
                case BeamColor.Orange:
                    {
                        ApplyPattern(5, CreateFour(Blank));
                        orangeOn = false;
                        break;
                }
                case BeamColor.Green:
                    {
                        ApplyPattern(1, CreateFour(Blank));
                        // As when turning on, switching green also resends the orange and red
                        // segments from their flags.
                        ApplyPattern(5, CreateFour(orangeOn ? Orange : Blank));
                        ApplyPattern(9, CreateFour(redOn ? Red : Blank));
                        greenOn = false;
                        break;
                }
                    case BeamColor.All:
                {
                    greenOn = false;
                    orangeOn = false;
                    redOn = false;
                    ApplyPattern(1, CreateFour(Blank));
                    ApplyPattern(5, CreateFour(Blank));
                    ApplyPattern(9, CreateFour(Blank));
                        break;
                }
            }
        }

        void One(int number, String rgb)
        {
            // Pads the LED number to two digits, so LED 1 with value 00FF00 is sent as
            // "L01=00FF00".
            var command = string.Format("L{0}={1}", number.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0'), rgb);
            Write(command);
        }

        void Write(String text)
        {
            bool wasInit;

            // Only the flag read is locked; callers in this class already hold _syncRoot while
            // they write.
            lock (_syncRoot)
            {
                wasInit = wasDeviceInitialized;
            }

            if (!wasInit)
            {
                try
                {
                    Port.Open();
                    // The flag is set before the recursive CLEAR write, so that inner call skips
                    // this branch and sends CLEAR before the caller's text.
                    wasDeviceInitialized = true;
                    Write("CLEAR");                    
                }
                catch
                {
                    // A failure to open the port is thrown as a beam exception, while a failure to
                    // write is only logged below.
                    throw new BeamExceptionDriver("Brak komunikacji z pagerem");
                }
            }

            // Every command is ASCII and ends with a single line feed.
            var message = Encoding.ASCII.GetBytes(text + "\n");
            try
            {
                Port.Write(message, 0, message.Length);
            }
            catch (Exception ex)
            {
                // omit, driver will try to reopen device when needed
                log.Error("Error while writing to COM port!");
            }
        }

        String CreateFour(String color)
        {
            // Joins four copies, so a six-character colour gives a 24-character pattern.
            return Enumerable.Range(1, 4).Select(_ => color).Aggregate((a, b) => a + b);
        }

        void ApplyPattern(int start, string pattern)
        {
            // Takes six characters per LED and advances the LED number each time. A 24-character
            // pattern starting at 5 writes LEDs 5, 6, 7 and 8.
            while (!string.IsNullOrWhiteSpace(pattern))
            {
                One(start, pattern.Substring(0, 6));
                pattern = pattern.Substring(6);
                ++start;
            }
        }

        /// <summary>
        /// Record what was last sent to each segment; the device is never read back.
        /// </summary>
        private bool greenOn = false;
        private bool orangeOn = false;
        private bool redOn = false;

        bool AlreadySynced(BeamColor color, bool state)
        {
            if (color == BeamColor.Green && greenOn == state)
            {
                return true;
            }

            if (color == BeamColor.Orange && orangeOn == state)
            {
                return true;
            }

            if (color == BeamColor.Red && redOn == state)
            {
                return true;
            }

            if (color == BeamColor.All && state == redOn && state == greenOn && state == orangeOn)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// All disposes the three per-colour blinkers as well as the All blinker; a single colour
        /// disposes only its own blinker.
        /// </summary>
        void DeleteBlinker(BeamColor beamColor)
        {
            switch (beamColor)
            {
                case BeamColor.All:
                    DeleteBlinker(BeamColor.Green);
                    DeleteBlinker(BeamColor.Orange);
                    DeleteBlinker(BeamColor.Red);
                    if (allBlinker != null)
                    {
                        allBlinker.Dispose();
                    }
                    allBlinker = null;
                    break;
                case BeamColor.Green:
                    if (greenBlinker != null)
                    {
                        greenBlinker.Dispose();
                    }
                    greenBlinker = null;
                    break;
                case BeamColor.Orange:
                    if (orangeBlinker != null)
                    {
                        orangeBlinker.Dispose();
                    }
                    orangeBlinker = null;
                    break;
                case BeamColor.Red:
                    if (redBlinker != null)
                    {
                        redBlinker.Dispose();
                    }
                    redBlinker = null;
                    break;
            }
        }
    }
}
