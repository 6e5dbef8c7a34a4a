/*
 * Drives a light tower over a serial port with plain-text colour words, each sent as ASCII and
 * ended by a newline. A steady colour is the bare word and blinking adds a trailing 1. Unmapped
 * colours and turn-off both send CLEAR. Public calls skip all work when Port is null and open the
 * port lazily. A failed open is logged and clears Port, so every later call does nothing until a
 * new port is assigned.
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
    /// Driver for Ross Totem Beam.
    /// </summary>
    internal class RossTotemBeamDriver : IBeamDriver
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
            if (Port == null)
            {
                return;
            }

            // If Initialize fails it sets Port to null while the switch below still runs, which is
            // why Write reaches the port through a null-conditional call.
            if (!Port.IsOpen)
            {
                this.Initialize();
            }

            // Example: Red writes the bytes of "RED\n", while any value without a case, All
            // included, writes "CLEAR\n".
            switch (beamColor)
            {
                case BeamColor.Red:
                    this.Write("RED");
                    break;

                case BeamColor.Green:
                    this.Write("GREEN");
                    break;

                case BeamColor.Orange:
                    this.Write("ORANGE");
                    break;

                case BeamColor.Yellow:
                    this.Write("YELLOW");
                    break;

                case BeamColor.Blue:
                    this.Write("BLUE");
                    break;

                default:
                    this.Write("CLEAR");
                    break;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Blinks the specified beam color.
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

            // Blinking differs from TurnOn only by the trailing 1, so Green becomes "GREEN1\n";
            // the default still sends CLEAR.
            switch (beamColor)
            {
                case BeamColor.Red:
                    this.Write("RED1");
                    break;

                case BeamColor.Green:
                    this.Write("GREEN1");
                    break;

                case BeamColor.Orange:
                    this.Write("ORANGE1");
                    break;

                case BeamColor.Yellow:
                    this.Write("YELLOW1");
                    break;

                case BeamColor.Blue:
                    this.Write("BLUE1");
                    break;

                default:
                    this.Write("CLEAR");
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

            // The colour argument is not consulted; CLEAR is sent for every value.
            this.Write("CLEAR");
        }

        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        private readonly ILog log = LogManager.GetLogger(typeof(RossTotemBeamDriver));

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Null-conditional, since Initialize may already have cleared Port after a failed
            // open.
            this.Port?.Dispose();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // The try covers the open, so a failure ends here and never reaches the public caller.
            try
            {
                if (Port == null)
                    return;

                this.Port.Open();
            }
            catch (Exception ex)
            {
                this.log.Error(ex.Message);
                // With Port null, the guards in the public methods return early on every later
                // call, so a port that failed to open is not tried again until Port is assigned
                // anew.
                Port = null;
            }
        }

        /// <summary>
        /// Writes the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        private void Write(string text)
        {
            // The newline is appended here, so callers pass bare command words.
            Byte[] command = Encoding.ASCII.GetBytes(text + "\n");
            try
            {
                // Null-conditional because Initialize may have cleared Port during the same public
                // call.
                this.Port?.Write(command, 0, command.Length);
            }
            catch
            {
                // The exception is discarded after logging a fixed text, so the caller cannot tell
                // that the command was lost.
                this.log.Error("Error while writing to COM port!");
            }
        }
    }
}
