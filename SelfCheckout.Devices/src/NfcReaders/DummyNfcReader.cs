/*
 * Stands in for an NFC reader. Every read, whether a UID read or a command execution, runs ReadUid
 * through a delegate's asynchronous invocation. ReadUid ignores the timeout, waits 2.5 seconds and
 * returns the same fixed string, and the reported card type is always NoCard.
 */
using System;
using System.Threading;
using Core.Configuration;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;


namespace SelfCheckout.Devices.NfcReaders
{

    class DummyNfcReader:INfcReader
    {

        private delegate string ReadDelegate(int timeout);

        #region IDevice
        public void Dispose()
        {
        }

        public void Init(Node node)
        {
        }

        public IAsyncResult BeginUidRead(int timeout, AsyncCallback callback, object state)
        {
            ReadDelegate read = ReadUid;
            return read.BeginInvoke(timeout, callback, state);
        }

        /// <summary>
        /// sendBuffer is ignored, so this call behaves exactly like BeginUidRead.
        /// </summary>
        public IAsyncResult BeginCommandExecute(int timeout, AsyncCallback callback, object state, byte[] sendBuffer)
        {
            ReadDelegate read = ReadUid;
            return read.BeginInvoke(timeout, callback, state);
        }

        public string EndRead(IAsyncResult asyncResult)
        {
            // The delegate is recovered from the AsyncResult so that EndInvoke can be called on
            // it. This works only for results returned by the Begin methods above.
            return ((ReadDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
        }

        public string ReadUid(int timeout)
        {
            Thread.Sleep(2500);
            return "9960000000008";
        }

        public CardType CardType
        {
            get { return CardType.NoCard; }
        }

        public void AbortRead()
        {
        }

        #endregion
    }
}
