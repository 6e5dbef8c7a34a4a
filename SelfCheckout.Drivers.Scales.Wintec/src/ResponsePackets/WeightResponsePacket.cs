using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// Type of the scale response packet containing information about current scale net and tare weights.
    /// </summary>
    /// <remarks>
    /// For the S373 scale the packet is of the form
    /// WGT:NNNNN<space>PPPPPP<CR><LF>
    /// </remarks>
    internal class WeightResponsePacket : ScaleResponsePacket
    {
        [Flags]
        public enum ScaleConditionFlags : byte
        {
            /// <summary>
            /// The indication flag of the scale that informs whether the weight is stable.
            /// </summary>
            WeightStable = 1,

            /// <summary>
            /// The indication flag of the scale that informs whether the scale is on zero.
            /// </summary>
            AtZeroPoint = 2,

            /// <summary>
            /// The indication flag of the scale which informs whether scale is on tare or on net.
            /// </summary>
            Tared = 4,
        }

        public enum ScaleOverloadFlags : byte
        {
            /// <summary>
            /// The indication flag of the scale which displays whether the weight is stable.
            /// </summary>
            WeightStable = 1,

            /// <summary>
            /// The indication flag of the scale which informs whether the scale is on zero.
            /// </summary>
            AtZeroPoint = 2,

            /// <summary>
            /// The indication flag of the scale which informs whether the scale is on tare or net.
            /// </summary>
            Tared = 4,
        }

        /// <summary>
        /// Gets the condition flags in the received buffer with produced by the scale
        /// </summary>
        /// <returns>the condition flags received from the scale</returns>
        public ScaleConditionFlags GetConditionFlags() => (ScaleConditionFlags)InputBuffer[4];
        
        /// <summary>
        /// Returns whether the scale is currently overloaded or not.
        /// </summary>
        /// <returns><code>true</code> if scale is overloaded, <code>false</code> otherwise.</returns>
        public bool IsOverloaded() =>
            Encoding.ASCII.GetString(
                InputBuffer
                    .Skip(5)
                    .TakeWhile(b => b != (byte) 'P').ToArray()).Trim().ToUpper().Contains("--OL--");

        /// <summary>
        /// Returns the current measured net weight.
        /// </summary>
        /// <returns>current measured net weight</returns>
        public decimal GetNetWeight() =>
            decimal.Parse(Encoding.ASCII.GetString(
                InputBuffer
                    .Skip(5)
                    .TakeWhile(b => b != (byte) 'P').ToArray()
            ).Trim(), System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Returns the current measured tare weight.
        /// </summary>
        /// <returns>current measured tare weight</returns>
        public decimal GetTareWeight() =>
            decimal.Parse(Encoding.ASCII.GetString(
                InputBuffer
                    .SkipWhile(b => b != (byte) 'P')
                    .Skip(1)
                    .TakeWhile(b => b != (byte) '\r').ToArray()
            ).Trim(), System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Method overriden from the base class.
        /// Returns <code>true</code> if the packet contains all the data of the protocol's message format.
        /// </summary>
        /// <returns><code>true</code> if the packet contains all protocol fields, <code>false</code> otherwise.</returns>
        public override bool IsValid() =>
            InputBuffer.Count >= 4 &&
            InputBuffer[0] == 'W' &&
            InputBuffer[1] == 'G' &&
            InputBuffer[2] == 'T' &&
            InputBuffer[3] == ':' &&
            InputBuffer[InputBuffer.Count - 2] == '\r' &&
            InputBuffer[InputBuffer.Count - 1] == '\n' &&
            InputBuffer
                .Skip(4)
                .TakeWhile(b => b != (byte) '\r')
                .Contains((byte) 'P');
        
        #region Constructors

        /// <summary>
        /// Creates a weight and tare packet response received from the connected scale.
        /// </summary>
        /// <param name="inputBuffer">buffer with the serial port read bytes</param>
        public WeightResponsePacket(IList<byte> inputBuffer)
            : base(inputBuffer)
        {
        }
        #endregion
    }
}
