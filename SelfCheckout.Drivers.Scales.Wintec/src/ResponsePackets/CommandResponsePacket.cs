using System;
using System.Collections.Generic;

namespace SelfCheckout.Drivers.Scales.Wintec.ResponsePackets
{
    /// <summary>
    /// Type of the scale response packet received when the scale answers to some
    /// serial command and says that the request succeeded.
    /// </summary>
    /// <remarks>
    /// For the S373 scale the packet is of the form
    /// RET:XX<CR><LF>
    /// </remarks>
    internal class CommandResponsePacket : ScaleResponsePacket
    {
        /// <summary>
        /// Returns whether the command was successful.
        /// </summary>
        /// <returns>true if command was successful or false otherwise</returns>
        public bool GetSuccess() => InputBuffer[4] == 'O' && InputBuffer[5] == 'K';


        /// <summary>
        /// Method overriden from the base class.
        /// Returns <code>true</code> if the packet contains all 6 bytes of the protocol's message format.
        /// </summary>
        /// <returns><code>true</code> if the packet contains all 6 bytes of the protocol's message format, <code>false</code> otherwise.</returns>
        public override bool IsValid() => InputBuffer.Count >= 4
                                          && InputBuffer[0] == 'R'
                                          && InputBuffer[1] == 'E'
                                          && InputBuffer[2] == 'T'
                                          && InputBuffer[3] == ':'
                                          && InputBuffer[InputBuffer.Count - 2] == '\r'
                                          && InputBuffer[InputBuffer.Count - 1] == '\n';


        #region Constructors

        /// <summary>
        /// Creates command response packet.
        /// </summary>
        /// <param name="inputBuffer">A buffer with bytes read from the serial port</param>
        public CommandResponsePacket(IList<byte> inputBuffer)
            : base(inputBuffer)
        {
        }
        #endregion
    }
}
