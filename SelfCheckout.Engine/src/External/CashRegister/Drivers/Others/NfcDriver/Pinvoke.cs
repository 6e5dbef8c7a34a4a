/*
 * P/Invoke bindings to the Windows smart card API in winscard.dll, used to open a context, list
 * readers, wait for card events, connect to a card and exchange commands with it. Each function
 * returns a status code where zero means success, and the two structs mirror the native
 * reader-state and I/O request records.
 */
using System;
using System.Runtime.InteropServices;
using SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver.Enums;

namespace SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver
{
    struct CardIoRequest
    {
        internal Protocol protocol;
        internal int length;
    }

    struct CardReaderState
    {
        [MarshalAs(UnmanagedType.LPTStr)] internal string readerName;
        internal IntPtr userData;
        internal int currentState;
        internal int eventState;
        internal uint cbAtr;
        /// <summary>
        /// The native record holds the ATR in a fixed 36-byte array; cbAtr gives how many of those
        /// bytes are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)] internal byte[] rgbAtr;
    }

    static class NfcLibWrapper
    {
        [DllImport("winscard.dll", EntryPoint = "SCardCancel")]
        internal static extern uint Cancel(IntPtr context);

        [DllImport("winscard.dll", EntryPoint = "SCardEstablishContext")]
        internal static extern uint EstablishContext(Scope scope, int reserved1, int reserved2, ref IntPtr context);

        [DllImport("winscard.dll", EntryPoint = "SCardReleaseContext")]
        internal static extern uint ReleaseContext(IntPtr context);

        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        internal static extern uint ListReaders(IntPtr context, byte[] groups, byte[] readersData,
            ref int readersDataLength);

        /// <summary>
        /// No CharSet is given, so C# defaults to ANSI and readerName is passed as single-byte
        /// text.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardConnect")]
        internal static extern uint Connect(IntPtr context, string readerName, ShareMode shareMode, Protocol prefProtocol,
            ref IntPtr cardHandle, ref Protocol activeProtocol);

        [DllImport("winscard.dll", EntryPoint = "SCardDisconnect")]
        internal static extern uint Disconnect(IntPtr cardHandle, Disposition disposition);

        [DllImport("winscard.dll", EntryPoint = "SCardGetStatusChange", CharSet = CharSet.Auto)]
        internal static extern uint GetStatusChange(
          IntPtr context, int timeout,
          [In, Out] CardReaderState[] readerStates,
          int readerStatesLength);

        /// <summary>
        /// The buffers are passed as ref to their first byte, so callers pass ref array[0] and the
        /// length arguments give the sizes. receiveBufferLength comes back holding the number of
        /// bytes received.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardTransmit")]
        internal static extern uint Transmit(IntPtr cardHandler, ref CardIoRequest pioSendRequest,
            ref byte sendBuffer, int sendBufferLength, ref CardIoRequest pioRecvRequest, ref byte receiveBuffer,
            ref int receiveBufferLength);
    }
}
