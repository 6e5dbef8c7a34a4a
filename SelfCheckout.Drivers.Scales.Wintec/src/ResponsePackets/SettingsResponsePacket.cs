using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SelfCheckout.Drivers.Scales.Wintec.Entities;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// Type of the scale response packet received when the scale responds
    /// to a serial command with the current scale settings.
    /// </summary>
    /// <remarks>
    /// For the S373 scale the packet is of the form
    /// MODE:1<CR><LF>
    /// FULL:60.00<CR><LF>
    /// MID:0.00<CR><LF>
    /// DECI:2<CR><LF>
    /// DIV:1<CR><LF>
    /// DIV2:1<CR><LF>
    /// </remarks>
    internal class SettingsResponsePacket : ScaleResponsePacket
    {
        #region private field
        private static readonly Regex PacketRegex = new Regex(
            @"^MODE:(?<mode>(\d+))\r\n" +
            @"FULL:(?<full>.*)\r\n" +
            @"MID:(?<mid>.*)\r\n" +
            @"DECI:(?<deci>(\d+))\r\n" +
            @"DIV:(?<div>(\d+))\r\n" +
            @"DIV2:(?<div2>(\d+))\r\n$",
            RegexOptions.ExplicitCapture | RegexOptions.Compiled
        );

        private readonly Match match;
        #endregion
        /// <summary>
        /// Gets the current scale settings.
        /// </summary>
        /// <returns>the current scale settings</returns>
        public ScaleSettings GetSettings()
        {
            try
            {
                decimal fullRange = decimal.Parse(match.Groups["full"].Value.Trim(), CultureInfo.InvariantCulture);
                decimal midRange = decimal.Parse(match.Groups["mid"].Value.Trim(), CultureInfo.InvariantCulture);
                return new ScaleSettings
                {
                    PrecisionAccuracy = (ScaleSettings.PrecisionAccuracyType)Enum.Parse(typeof(ScaleSettings.PrecisionAccuracyType), match.Groups["mode"].Value),
                    FullRange = (int)(fullRange * 1000),
                    MidRange = (int)(midRange * 1000),
                    BitsAfterDecimalPoint = int.Parse(match.Groups["deci"].Value),
                    IndexOfDivisionValueForSinglePrecision = int.Parse(match.Groups["div"].Value),
                    IndexOfDivisionValueForDoublePrecision = int.Parse(match.Groups["div2"].Value)
                };
            }
            catch (Exception)
            {
                return new ScaleSettings();
            }
        }

        /// <summary>
        /// Method overriden from the base class.
        /// Returns <code>true</code> if the packet contains all the data of the protocol's message format.
        /// </summary>
        /// <returns><code>true</code> if the packet contains all protocol fields, <code>false</code> otherwise.</returns>
        public override bool IsValid() => match.Success;

        #region Constructors
        public SettingsResponsePacket(IList<byte> inputBuffer)
            : base(inputBuffer)
        {
            match = PacketRegex.Match(Encoding.ASCII.GetString(InputBuffer.ToArray()));
        }
        #endregion
    }
}
