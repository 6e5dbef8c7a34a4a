/*
 * Talks to a contactless card reader through the NfcLibWrapper calls. Init opens a library context
 * and picks a reader. ExecuteCommand waits for a card, connects, sends one command and returns the
 * reply as a hex string, and GetUid, GetAtr and GetCardType build on it. The context handle, the
 * chosen reader name and the last reader state seen with a card present are shared fields, so Init
 * must run before any read. GetAtr and GetCardType depend on state left by an earlier command that
 * reached a card, and Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;
using SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums;

namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver
{
    class NfcDriver : INfcDriver
    {
        public string Name { get; set; }

        private string readerName;
        /// <summary>
        /// Holds the reader state captured when ExecuteCommand found a card; GetAtr reads its ATR
        /// bytes, so they stay empty until a command has reached a card.
        /// </summary>
        private CardReaderState state;
        /// <summary>
        /// Library context handle set by Init; zero means no context was established, which Dispose
        /// checks.
        /// </summary>
        private IntPtr context;

        public string GetUid(int timeout)
        {
            var command = new byte[]{0xFF, 0xCA, 0x00, 0x00, 0x00 };
            var response = ExecuteCommand(timeout, ref command);
            // Each hex byte of the reply is matched, and the bytes are joined in reverse order,
            // e.g. reply "04A1B2C3" gives "04","A1","B2","C3" and returns "C3B2A104".
            var matchCollection = System.Text.RegularExpressions.Regex.Matches(response, @"[0-9A-F]{2}");
            var bytes = matchCollection.Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToArray();
            return string.Join("", bytes.Reverse());
        }

        public byte[] GetAtr(int timeout)
        {
            // An empty ATR means no card has been connected yet, so a UID read is run only to fill
            // state; its result is discarded, and a timeout there throws NfcReadTimeoutExcpetion.
            if (state.rgbAtr == null || state.rgbAtr.Length == 0)
            {
                GetUid(timeout);
            }

            return state.rgbAtr;
        }

        public CardType GetCardType(int timeout)
        {
            var atr = TrimResponse(GetAtr(timeout));
            // After leading and trailing zero bytes are removed, fewer than 20 bytes are treated
            // as an unknown card rather than indexed.
            if (atr.Length < 20)
            {
                return CardType.Unrecognized;
            }
            // Bytes 13 and 14 of the trimmed ATR form a big-endian code, e.g. 0x00 and 0x03 give
            // 3, which ConvertToCardType maps to a CardType member or to Unrecognized.
            var weird = atr.Skip(13).Take(2).ToArray();
            var cardCode = weird[0] * 0x100 + weird[1];

            return ConvertToCardType(cardCode);
        }

        public string ExecuteCommand(int timeout, ref byte[] sendBuffer)
        {
            // GetStatusChange takes an array of reader states; currentState starts at 0 and is
            // later replaced by each reported eventState.
            var rgReaderState = new CardReaderState[1];
            rgReaderState[0].readerName = readerName;
            rgReaderState[0].currentState = 0;
            
            var before = DateTime.Now;
            var currentTimeout = timeout;

            do
            {
                // Each call gets the time still left of the caller's timeout; HandleResult throws
                // IOException on any failure code except a cancellation, and a cancellation by
                // CancelOperation ends the read with NfcReadAbortException.
                var result = NfcLibWrapper.GetStatusChange(context, currentTimeout, rgReaderState, rgReaderState.Length);
                HandleResult("Get card status change", result);
                if (result == (uint)CardReaderError.Cancelled)
                {
                    throw new NfcReadAbortException();
                }

                if ((rgReaderState[0].eventState & (uint)CardReaderEvent.Present) != (uint) CardReaderEvent.Present)
                {
                    // The remaining time is recomputed from the fixed start rather than reduced
                    // per call, e.g. a 5000 ms timeout with 3200 ms elapsed leaves 1800 ms; once
                    // it is zero or less the loop ends and the timeout exception is thrown.
                    currentTimeout = timeout - (int)(DateTime.Now - before).TotalMilliseconds;
                    // The reported state becomes the new current state and eventState is cleared,
                    // so the next call compares against the latest reader state.
                    rgReaderState[0].currentState = rgReaderState[0].eventState;
                    rgReaderState[0].eventState = 0;
                }
                else
                {
                    var connectionHandler = IntPtr.Zero;
                    try
                    {
                        connectionHandler = ConnectCard();
                        // The reader state is saved only once a card is present, which is what
                        // later gives GetAtr its ATR.
                        state = rgReaderState.First(x => x.readerName == readerName);
                        var ans = SendCommandToCard(connectionHandler, ref sendBuffer);

                        return ans;
                    }
                    finally
                    {
                        // A handle of 0 means ConnectCard threw before returning one, so there is
                        // nothing to disconnect; otherwise the card is disconnected with Leave
                        // even when sending throws.
                        if (connectionHandler != IntPtr.Zero)
                        {
                            NfcLibWrapper.Disconnect(connectionHandler, Disposition.Leave);
                        }
                    }
                }
            }
            while (currentTimeout > 0);
            throw new NfcReadTimeoutExcpetion();
        }

        public void CancelOperation()
        {
            NfcLibWrapper.Cancel(context);
        }

        private static string SendCommandToCard(IntPtr cardHandle, ref byte[] sendBuffer)
        {
            // receivedLength goes in as the buffer size, 64, and comes back as the number of bytes
            // received.
            var receiveBuffer = new byte[64];

            var pioRecvPci = new CardIoRequest
            {
                protocol = Protocol.T1,
                length = Marshal.SizeOf(typeof(CardIoRequest))
            };

            var receivedLength = receiveBuffer.Length;
            NfcLibWrapper.Transmit(cardHandle, ref pioRecvPci, ref sendBuffer[0], sendBuffer.Length, ref pioRecvPci, ref receiveBuffer[0], ref receivedLength);

            if (receivedLength >= 2)
            {
                // The last two bytes are read as four hex digits; any value other than the two
                // accepted ones throws NfcCardReadException.
                var statusCode = BitConverter.ToString(receiveBuffer, receivedLength - 2, 2).Replace("-", string.Empty);

                if (statusCode != "9000" && statusCode != "6300")
                {
                    throw new NfcCardReadException("NFC responced with error");
                }

                // The data before those two bytes is returned as upper-case hex without
                // separators, e.g. received bytes 04 1A 90 00 give "041A".
                return BitConverter.ToString(receiveBuffer, 0, receivedLength - 2).Replace("-", string.Empty);
            }

            // A reply shorter than two bytes has no status bytes and is reported as a
            // communication error.
            throw new NfcCardReadException("NFC communication error");
        }

        private IntPtr ConnectCard()
        {
            var cardHandle = IntPtr.Zero;
            var activeProtocol = Protocol.Undefined;
            // Connects in shared mode, allowing T0 or T1; any error code other than cancellation
            // throws.
            var result = NfcLibWrapper.Connect(context, readerName, ShareMode.Shared, Protocol.T0 | Protocol.T1, ref cardHandle, ref activeProtocol);

            HandleResult("Connect card", result);
            return cardHandle;
        }
        
        private List<string> GetAvailableReaders()
        {
            var readers = new List<string>();
            var readersLength = 0;
            // The first call, with a null buffer, only gets the size needed; the second call fills
            // a buffer of that size.
            var result = NfcLibWrapper.ListReaders(context, null, null, ref readersLength);
            HandleResult("Get readers list", result);

            var readersBuffer = new byte[readersLength];
            result = NfcLibWrapper.ListReaders(context, null, readersBuffer, ref readersLength);
            HandleResult("Get readers list", result);
            var reader = "";
            var index = 0;
            if (readersLength > 0)
            {
                // The buffer holds names as single-byte characters, each ended by a zero byte,
                // with an extra zero after the last name; e.g. bytes A 0 B 0 0 give ["A", "B"].
                while (readersBuffer[index] != 0)
                {
                    while (readersBuffer[index] != 0)
                    {
                        reader += ((char) readersBuffer[index]);
                        index++;
                    }
                    readers.Add(reader);
                    reader = "";
                    index++;
                }
            }

            return readers;
        }

        public void Init()
        {
            // Establish context
            NfcLibWrapper.EstablishContext(Scope.System, 0, 0, ref context);
            var availableReaders = GetAvailableReaders();
            // A configured Name must be one of the listed readers, or Init throws; without a Name
            // the first listed reader is used, and indexing an empty list throws
            // ArgumentOutOfRangeException.
            if (!string.IsNullOrEmpty(Name))
            {
                if (!availableReaders.Contains(Name))
                {
                    throw new Exception(string.Format("WindowsNfcDriver: SC reader {0} is not found in system", Name));
                }

                readerName = Name;
                return;
            }

            readerName = availableReaders[0];
        }

        private static void HandleResult(string operation, uint resultCode)
        {
            var result = (CardReaderError)resultCode;
            // Cancelled is let through like success, so a wait stopped by CancelOperation does not
            // raise IOException here; any other nonzero code throws with the code as HResult.
            if (result != CardReaderError.Cancelled && result != 0)
            {
                throw new IOException(string.Format("WindowsNfcDriver: Error during {0}", operation), (int)resultCode);
            }
        }

        public void Dispose()
        {
            if (context != IntPtr.Zero)
            {
                NfcLibWrapper.ReleaseContext(context);
            }
        }

        private CardType ConvertToCardType(int value)
        {
            // Only values that name a CardType member are cast; any other code maps to
            // Unrecognized.
            if (Enum.IsDefined(typeof(CardType), value))
            {
                return (CardType) value;
            }

            return CardType.Unrecognized;
        }

        private byte[] TrimResponse(byte[] response)
        {
            int leadingZeros = 0, tailingZeros = 0;

            // Strips zero bytes from both ends but keeps zeros in between, e.g. 00 00 3B 00 8F 00
            // becomes 3B 00 8F; an empty or all-zero array becomes empty.
            foreach (var b in response)
            {
                if (b != 00)
                {
                    break;
                }
                leadingZeros++;
            }
            response = response.Skip(leadingZeros).ToArray();
            foreach (var b in response.Reverse())
            {
                if (b != 0x00)
                {
                    break;
                }

                tailingZeros ++;
            }
            response = response.Take(response.Length - tailingZeros).ToArray();
            return response;
        }
    }
}
