/*
 * Controls a USB light tower through UsbPatTower by keeping an off, on or blinking state for red,
 * orange and green, and resending all three together on every change. TurnOn, Blink and TurnOff
 * update the state fields and then call SwitchOnLights, which converts each state to a Pattern for
 * SetTower; turning everything off resets the device instead. Every native call runs through
 * ExecuteLightFunction, which turns error codes and exceptions into log entries, so no public
 * method throws for device errors. Construction opens the device, reads its firmware version,
 * closes it and opens it again, leaving it open.
 */
namespace SelfCheckout.Drivers.Beams
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using log4net;
    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Drivers.Beams.UsbLaneLight;
    using SelfCheckout.Devices.Interfaces.Beams;

    /// <summary>
    /// Driver for controlling the Patlite LED EBIW-R1WE2-PW.
    /// </summary>
    /// <seealso cref="IDriver" />
    internal class UsbLaneLightDriver : IBeamDriver
    {
        /// <summary>
        /// Null only while DisableLogging is true, so every log?. call is then skipped.
        /// </summary>
        private ILog log = LoggingHelper.GetLogger();
        /// <summary>
        /// Readonly and set only to false, so the guards that test it always take the not-opened
        /// branch and OpenDevice runs before every switch command.
        /// </summary>
        private readonly bool isOpened;
        private bool disableLogging;
        /// <summary>
        /// The three states persist between calls because SetTower takes every colour at once; they
        /// start as Off, the first LightState value.
        /// </summary>
        private LightState redLight;
        private LightState orangeLight;
        private LightState greenLight;

        /// <summary>
        /// Gets or sets the USB device instance.
        /// </summary>
        public UsbPatTower UsbPatTower { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UsbLaneLightDriver" /> class.
        /// </summary>
        public UsbLaneLightDriver()
        {
            this.isOpened = false;
            this.UsbPatTower = new UsbPatTower();
            // TestConnection ends by closing the device, so this OpenDevice is what leaves it open
            // for later commands.
            TestConnection();
            this.OpenDevice();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logging is disabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the logging is disabled; otherwise, <c>false</c>.
        /// </value>
        public bool DisableLogging
        {
            get { return this.disableLogging; }
            set
            {
                this.disableLogging = value;
                // LoggingHelper returns one cached logger writing to its own file, shared by every
                // driver instance.
                this.log = value ? null : LoggingHelper.GetLogger();
            }
        }


        /// <summary> 
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            this.CloseDevice();
        }

        /// <summary>
        /// Tests the connection.
        /// </summary>
        public void TestConnection()
        {
            if (this.isOpened)
            {
                this.CloseDevice();
            }

            this.OpenDevice();
            // GetFirmVer returns a number rather than an ErrorValue, so it is wrapped in a lambda
            // that reports SUCCESS; exceptions from the call are still caught and logged by
            // ExecuteLightFunction.
            ExecuteLightFunction(() =>
                {
                    this.log?.Info(
                        $"Patlite lane light firmware version is {ParseVersion(this.UsbPatTower.GetFirmVer())}");
                    return ErrorValue.SUCCESS;
                });
            this.CloseDevice();
        }

        /// <summary>
        /// Switches the off.
        /// </summary>
        public void SwitchOff()
        {
            if (!this.isOpened)
            {
                this.OpenDevice();
            }

            // Reset is used for the all-off case instead of SetTower; the state fields are not
            // changed here.
            ExecuteLightFunction(this.UsbPatTower.Reset);
        }

        /// <summary>
        /// Switches the on.
        /// </summary>
        public void SwitchOnLights()
        {
            if (!this.isOpened)
            {
                this.OpenDevice();
            }

            this.log?.Info($"LightStates => RED: {this.redLight}, ORANGE: {this.orangeLight}, GREEN: {this.greenLight}");
            // Orange goes in the yellow slot and the blue and white slots are always off. Example:
            // red On, orange Off and green Blinking call SetTower(ON_STATIC, OFF_STATIC,
            // PATT_MOVE2, OFF_STATIC, OFF_STATIC).
            ExecuteLightFunction(
                () => this.UsbPatTower.SetTower(
                    ConvertStateToPattern(this.redLight),
                    ConvertStateToPattern(this.orangeLight),
                    ConvertStateToPattern(this.greenLight),
                    Pattern.OFF_STATIC,
                    Pattern.OFF_STATIC));
        }

        /// <summary>
        /// Opens the device.
        /// </summary>
        public void OpenDevice()
        {
            // A failed Open is only logged; the following SetTower or Reset then reports its own
            // error code.
            ExecuteLightFunction(this.UsbPatTower.Open);
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        public void CloseDevice()
        {
            try
            {
                // Close returns nothing, so only an exception can signal a failure, and that is
                // logged rather than thrown.
                this.UsbPatTower.Close();
            }
            catch (Exception ex)
            {
                var msg = "Can't close the Lane Light connection. " + ex.Message;
                this.log?.Error(msg, ex);
            }
        }



        /// <summary>
        /// Turns the specified beam color.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        public void TurnOn(BeamColor beamColor)
        {
            // A colour without a case, such as Yellow or Blue, leaves every state as it was but
            // the current states are still sent.
            switch (beamColor)
            {
                case BeamColor.Green:
                    this.greenLight = LightState.On;
                    break;
                case BeamColor.Red:
                    this.redLight = LightState.On;
                    break;
                case BeamColor.Orange:
                    this.orangeLight = LightState.On;
                    break;
                case BeamColor.All:
                    this.greenLight = LightState.On;
                    this.redLight = LightState.On;
                    this.orangeLight = LightState.On;
                    break;
            }

            this.SwitchOnLights();
        }

        /// <summary>
        /// Blinks the specified beam color.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        /// <param name="blinkingTimeInMilliseconds">The blinking time in milliseconds.</param>
        public void Blink(BeamColor beamColor, int blinkingTimeInMilliseconds)
        {
            // Blinking becomes PATT_MOVE2 in ConvertStateToPattern; a later TurnOn of the same
            // colour replaces it with steady on.
            switch (beamColor)
            {
                case BeamColor.Green:
                    this.greenLight = LightState.Blinking;
                    break;
                case BeamColor.Red:
                    this.redLight = LightState.Blinking;
                    break;
                case BeamColor.Orange:
                    this.orangeLight = LightState.Blinking;
                    break;
                case BeamColor.All:
                    this.greenLight = LightState.Blinking;
                    this.redLight = LightState.Blinking;
                    this.orangeLight = LightState.Blinking;
                    break;
            }

            this.SwitchOnLights();
        }

        /// <summary>
        /// Turns the specified beam color.
        /// </summary>
        /// <param name="beamColor">Color of the beam.</param>
        public void TurnOff(BeamColor beamColor)
        {
            switch (beamColor)
            {
                case BeamColor.Green:
                    this.greenLight = LightState.Off;
                    break;
                case BeamColor.Red:
                    this.redLight = LightState.Off;
                    break;
                case BeamColor.Orange:
                    this.orangeLight = LightState.Off;
                    break;
                // All and any other unlisted colour clear all three states and reset the device,
                // returning early so SwitchOnLights is not called as well.
                default:
                    this.greenLight = LightState.Off;
                    this.redLight = LightState.Off;
                    this.orangeLight = LightState.Off;
                    this.SwitchOff();
                    return;
            }

            this.SwitchOnLights();
        }

        /// <summary>
        /// Executes the light function.
        /// </summary>
        /// <param name="func">The function.</param>
        private void ExecuteLightFunction(Func<ErrorValue> func)
        {
            try
            {
                var result = func.Invoke();

                if (result == ErrorValue.SUCCESS)
                {
                    return;
                }

                string message;

                // The enum value is looked up by name so its Description text can be logged.
                // Example: ERR_NOEXIST (-1) logs the USB detection message, while a code with no
                // named member, such as -9, finds no field and is logged as its number.
                var field = result.GetType().GetField(result.ToString());
                if (field == null)
                {
                    message = result.ToString();
                }
                else
                {
                    var descriptionAttribute = field.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute;
                    message = descriptionAttribute == null ? result.ToString() : descriptionAttribute.Description;
                }

                this.log?.Error(message);
            }
            catch (DllNotFoundException notFoundEx)
            {
                // Caught before the general handler; a missing USB_PAT_Tower.dll surfaces as this
                // exception when a native method is first called, not when UsbPatTower is created.
                this.log?.Error("Can't load USB Lane Light driver", notFoundEx);
            }
            catch (Exception ex)
            {
                // Every other exception is logged too, so ExecuteLightFunction never throws to its
                // caller.
                var msg = "Can't execute action. " + ex.Message;
                this.log?.Error(msg, ex);
            }
        }

        /// <summary>
        /// Converts the state of the light to pattern.
        /// </summary>
        /// <param name="lightState">State of the light.</param>
        /// <returns></returns>
        private static Pattern ConvertStateToPattern(LightState lightState)
        {
            // Off and any other unlisted state give OFF_STATIC.
            switch (lightState)
            {
                case LightState.On:
                    return Pattern.ON_STATIC;
                case LightState.Blinking:
                    return Pattern.PATT_MOVE2;
                default:
                    return Pattern.OFF_STATIC;
            }
        }

        /// <summary>
        /// Parses the version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        private static Version ParseVersion(ushort version)
        {
            // Major is taken from bits 8 to 15, minor from bits 4 to 7 and revision from bits 0 to
            // 3; for example 0x0123 gives major 1, minor 2, revision 3, that is version 1.2.3.
            var major = (version >> 2 * 4) & 0xFF;
            var minor = (version >> 1 * 4) & 0x0F;
            var revision = (version >> 0 * 4) & 0x0F;

            return new Version(major, minor, revision);
        }
    }
}
