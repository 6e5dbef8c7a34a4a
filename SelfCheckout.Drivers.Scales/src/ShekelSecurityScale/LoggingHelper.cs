/*
 * Hands out the Shekel driver's logger from one shared helper instance and turns raw serial
 * buffers into hex text for that log.
 */
using log4net;

namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    /// <summary>
    /// The Shekel driver's own log (logs\ShekelSecureScaleDriver.log).
    /// </summary>
    internal static class LoggingHelper
    {
        private static readonly Helpers.LoggingHelper Helper = new Helpers.LoggingHelper("ShekelSecureScaleDriver");

        public static ILog GetLogger()
        {
            return Helper.GetLogger();
        }
    }

    internal static class ComPortMessageHelper
    {
        public static string FormatBufferForLog(string header, string prefix, byte[] buffer)
        {
            // BitConverter writes each byte as two hex digits joined by hyphens, so header "Rx",
            // prefix ">" and bytes {0x53, 0x0D} give "Rx > 53-0D".
            return $"{header} {prefix} {System.BitConverter.ToString(buffer)}";
        }
    }
}
