/*
 * Drives a light tower over a serial port by writing fixed ASCII colour commands, each ending in a
 * line feed. Every public call does nothing if no port is assigned. Otherwise it opens the port if
 * it is closed and hands one command to Write, which logs write failures and does not rethrow
 * them. The caller must set Port before use; this class only opens and disposes it.
 */
namespace SelfCheckout.Drivers.Beams
{
    using System;
    using System.IO.Ports;
    using System.Text;
    using log4net;
    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Devices.Interfaces.Beams;

    /// <inheritdoc />
    /// <summary>
    /// Driver for Meerkel LED M4B Beam.
    /// </summary>
    internal class MerkelLedM4BBeamDriver : IBeamDriver
    {
        /// <inheritdoc />
        /// <summary>
        /// Gets or sets the Serial Port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public SerialPort Port { get; set; }

        /// <inheritdoc />
        /// <summary>
        /// Turns the on.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        public void TurnOn(BeamColor beamColor)
        {
            // With no port assigned every call does nothing, so nothing is logged and nothing is
            // thrown.
            if (Port == null)
            {
                return;
            }

            // The port is opened lazily, on the first command after it was closed; Initialize does
            // not catch, so a failed open throws out of TurnOn.
            if (!Port.IsOpen)
            {
                this.Initialize();
            }

            // Each command gives a three-digit level after R, G and B, then byte 10, the ASCII
            // line feed. Colours with no case here, such as Yellow, Blue or All, fall to the
            // all-zero command.
            switch (beamColor)
            {
                case BeamColor.Red:
                    Write("R255G000B000" + Convert.ToChar((byte)10));
                    break;

                case BeamColor.Green:
                    Write("R000G255B000" + Convert.ToChar((byte)10));
                    break;

                case BeamColor.Orange:
                    Write("R255G165B000" + Convert.ToChar((byte)10));
                    break;

                default:
                    Write("R000G000B000" + Convert.ToChar((byte)10));
                    break;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Blinks the specified beam color.
        /// 
        /// Not valid for this driver.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        /// <param name="blinkingTimeInMilliseconds">The blinking time in milliseconds.</param>
        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                this.Initialize();
            }

            // Sends exactly the command TurnOn would send for the same colour.
            switch (beamColor)
            {
                case BeamColor.Red:
                    Write("R255G000B000" + Convert.ToChar((byte)10));
                    break;

                case BeamColor.Green:
                    Write("R000G255B000" + Convert.ToChar((byte)10));
                    break;

                case BeamColor.Orange:
                    Write("R255G165B000" + Convert.ToChar((byte)10));
                    break;

                default:
                    Write("R000G000B000" + Convert.ToChar((byte)10));
                    break;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Turns the off.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        public void TurnOff(BeamColor beamColor)
        {
            if (Port == null)
            {
                return;
            }

            if (!Port.IsOpen)
            {
                this.Initialize();
            }

            // Whatever colour is passed, the all-zero command is sent, the same one TurnOn sends
            // for unlisted colours.
            Write("R000G000B000" + Convert.ToChar((byte)10));
        }

        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        private readonly ILog log = LogManager.GetLogger(typeof(MerkelLedM4BBeamDriver));

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Null-conditional so an unassigned port is skipped; disposing a SerialPort also
            // closes it.
            this.Port?.Dispose();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {

            // Exceptions from Open, such as a missing or busy port, are not caught here and reach
            // the public caller.
            this.Port.Open();
        }

        /// <summary>
        /// Writes the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        private void Write(string text)
        {
            // ASCII encoding gives one byte per character of these plain-ASCII command strings.
            Byte[] command = Encoding.ASCII.GetBytes(text);
            try
            {
                this.Port.Write(command, 0, command.Length);
            }
            catch
            {
                // The exception itself is dropped, so only this fixed message reaches the log and
                // the caller sees no failure.
                this.log.Error("Error while writing to COM port!");
            }
        }
    }
}
