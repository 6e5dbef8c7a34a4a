using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// Base of all of the scale response packet types clas hierarchy.
    /// </summary>
    /// <remarks>
    /// The packet class hierarchy includes the types that correspond to the different packet types
    /// received from the scale as well as the utility packet type that corresponds to junk packets.
    /// </remarks>
    internal abstract class ScaleResponsePacket
    {
        #region Protected fields
        /// <summary>
        /// A buffer with bytes read from the serial port
        /// </summary>
        protected readonly IList<byte> InputBuffer;
        #endregion


        /// <summary>
        /// Returns whether the packet contains garbage or it actually contains some protocol info.
        /// </summary>
        /// <returns><code>true</code> if the packet contains garbage data, <code>false</code> otherwise.</returns>
        public abstract bool IsValid();

        /// <summary>
        /// Gets the string representation of the data in the packet.
        /// </summary>
        /// <returns>the string representation of the data int he packet</returns>
        public override string ToString()
        {
            return Encoding.ASCII.GetString(InputBuffer.ToArray(), 0, InputBuffer.Count)
                .Replace("\r", "<CR>")
                .Replace("\n", "<LF>");
        }

        #region Constructors

        /// <summary>
        /// Protected constructor, can only be instantiated from the derived types.
        /// </summary>
        /// <param name="inputBuffer">buffer with the bytes read from the serial port</param>
        protected ScaleResponsePacket(IList<byte> inputBuffer)
        {
            InputBuffer = inputBuffer;
        }
        #endregion
    }
}
