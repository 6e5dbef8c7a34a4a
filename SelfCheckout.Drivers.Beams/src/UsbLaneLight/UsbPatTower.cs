/*
 * Wraps the functions exported by USB_PAT_Tower.dll in instance methods that forward their
 * arguments unchanged and return the native result. No handle is passed to any native function, so
 * device state lives inside the native library and every UsbPatTower instance acts on the same
 * session. Open must succeed before light, buzzer or reset calls can work, and Close ends the
 * session. Failures come back as ErrorValue codes, except Close, which returns nothing, and the
 * version getters, which return packed numbers.
 */
namespace SelfCheckout.Drivers.Beams.UsbLaneLight
{
    /// <summary>
    /// The USB-PAT-TOWER dll itself.
    /// </summary>
    public class UsbPatTower
    {
        /// <summary>
        /// Opens the connection to the device. <br />
        /// </summary>
        /// <returns> </returns>
        public ErrorValue Open()
        {
            // Returns SUCCESS once the session is open, otherwise a negative ErrorValue such as
            // ERR_NOEXIST or ERR_LOCKED.
            return NativeMethods.UPT_Open();
        }

        /// <summary>
        /// Disconnects the device.
        /// </summary>
        public void Close()
        {
            // Returns nothing, so a failed close can show up only as an exception.
            NativeMethods.UPT_Close();
        }

        /// <summary>
        /// Turns on/off the light on the specified device.
        /// </summary>
        /// <param name="color">Specified the color.</param>
        /// <param name="led_state">Specified the state of LED.</param>
        /// <returns> </returns>
        public ErrorValue SetLight(UnitColor color, Pattern led_state)
        {
            // Sets one colour's pattern; SetTower is the call that sets all five at once.
            return NativeMethods.UPT_SetLight(color, led_state);
        }

        /// <summary>
        /// Turns the LED lights of a device synchronously.
        /// </summary>
        /// <param name="red">Specified the state of red LED.</param>
        /// <param name="yel">Specified the state of orange LED.</param>
        /// <param name="grn">Specified sthe state of green LED.</param>
        /// <param name="blu">Specified the state of blue LED.</param>
        /// <param name="clr">Specified the state of white LED.</param>
        /// <returns></returns>
        public ErrorValue SetTower(Pattern red, Pattern yel, Pattern grn, Pattern blu, Pattern clr)
        {
            // All five slots go out in one call, so each argument must carry the pattern wanted
            // for that colour.
            return NativeMethods.UPT_SetTower(red, yel, grn, blu, clr);
        }


        /// <summary>
        /// Sets for the Buzzer Repeat counts and frequency.
        /// </summary>
        /// <param name="pattern">Specified the Blink or Turn on.
        /// If ON_STATIC is selected, The Buzzer will be Short Chigood regardless of argument.
        /// </param>
        /// <param name="limit">Specified for the repeat count from 1 to 255.
        /// </param>
        /// <returns></returns>
        public ErrorValue SetBuz(Pattern pattern, byte limit)
        {
            // The byte type already caps the count at 255; nothing here checks the lower bound
            // before the native call.
            return NativeMethods.UPT_SetBuz(pattern, limit);
        }


        /// <summary>
        /// Sets for the Buzzer Repeat counts and frequency.
        /// </summary>
        /// <param name="pattern">Specified the Blink or Turn on.
        /// If ON_STATIC is selected, the Buzzer will be Short Chigood regardless of argument.
        /// </param>
        /// <param name="limit">Specified for the repeat count from 1 to 255.
        /// </param>
        /// <param name="pitch1"> frequency value.
        /// </param>
        /// <param name="pitch2"> frequency value.
        /// </param>
        /// <returns></returns>
        public ErrorValue SetBuzEx(Pattern pattern, byte limit, BuzzerPitch pitch1, BuzzerPitch pitch2)
        {
            // Takes the same arguments as SetBuz plus two BuzzerPitch bytes, which are passed
            // through without checking that they are defined members.
            return NativeMethods.UPT_SetBuzEx(pattern, limit, pitch1, pitch2);
        }

        /// <summary>
        /// Resets the state of the specified device.
        /// </summary>
        /// <returns></returns>
        public ErrorValue Reset()
        {
            // The lane driver calls this to turn every light off at once rather than sending an
            // all-off SetTower.
            return NativeMethods.UPT_Reset();
        }

        /// <summary>
        /// Return the firmware version as a hexadecimal.
        /// </summary>
        /// <returns></returns>
        public ushort GetFirmVer()
        {
            // The ushort packs major, minor and revision as hexadecimal digits, which ParseVersion
            // in the lane driver unpacks.
            return NativeMethods.UPT_GetFirmVer();
        }

        /// <summary>
        /// Return the version of the software.
        /// </summary>
        /// <returns></returns>
        public ushort GetDllVer()
        {
            // Returns the same packed ushort form as GetFirmVer.
            return NativeMethods.UPT_GetDllVer();
        }
        /// <summary>
        /// The native methods.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// Each import names its export explicitly and uses the cdecl convention, which must
            /// match the library's exports or the call stack is left unbalanced.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_Open",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_Open();

            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_Close",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern void UPT_Close();

            /// <summary>
            /// UnitColor and Pattern have byte as their underlying type, so each is marshalled as a
            /// single byte; ErrorValue comes back as an int.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_SetLight",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_SetLight(UnitColor color, Pattern led_state);

            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_SetTower",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_SetTower(Pattern red, Pattern yel, Pattern grn, Pattern blu, Pattern clr);

            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_SetBuz",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_SetBuz(Pattern pattern, byte limit);

            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_SetBuzEx",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_SetBuzEx(Pattern pattern, byte limit, BuzzerPitch pitch1, BuzzerPitch pitch2);


            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_Reset",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ErrorValue UPT_Reset();

            /// <summary>
            /// Returns the raw packed version with no error code, so a failure cannot be told apart
            /// from a version number.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_GetFirmVer",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ushort UPT_GetFirmVer();

            [System.Runtime.InteropServices.DllImport(
                    "USB_PAT_Tower.dll",
                    EntryPoint = "UPT_GetDllVer",
                    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern ushort UPT_GetDllVer();
        }
    }
}
