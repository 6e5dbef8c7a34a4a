/*
 * Adapts the NFC driver to the reader interface. Init passes this object and the node to
 * Autoconf.Assemble and then initialises the driver, and the read methods pass straight through to
 * the driver. The Begin methods run ReadUid or ExecuteCommand on a thread-pool thread through
 * delegate BeginInvoke. EndRead tells the two apart by the delegate type stored in the async
 * result, and AbortRead cancels the driver's pending wait from another thread.
 */
using System;
using System.Runtime.Remoting.Messaging;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using log4net;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Engine.External.CashRegister.Drivers.Others.NfcDriver;
using SelfCheckout.Devices.Interfaces.CashRegister.Drivers.Others.NfcDriver.Enums;

namespace SelfCheckout.Engine.External.CashRegister.Devices
{
    class NfcReader : INfcReader
    {
        private delegate string ReadDelegate(int timeout);

        private delegate string CommandDelegate(int timeout, byte[] sendBuffer);

        public  INfcDriver Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        private readonly ILog logger = LogManager.GetLogger(typeof(NfcReader));

        private INfcDriver driver;

        public void Init(Node node)
        {
            // driver.Init runs after Assemble; if driver is still null at that point, the call
            // throws NullReferenceException.
            Autoconf.Assemble(this, node);
            driver.Init();
        }

        public void Dispose()
        {
            // Errors from the driver are logged and swallowed here, so they do not escape Dispose.
            try
            {
                driver.Dispose();
            }
            catch (Exception e)
            {
                logger.Error("NfcReader: " + e.Message);
            }
        }


        public IAsyncResult BeginUidRead(int timeout, AsyncCallback callback, object state)
        {
            return new ReadDelegate(ReadUid).BeginInvoke(timeout, callback, state);
        }

        public IAsyncResult BeginCommandExecute(int timeout, AsyncCallback callback, object state, byte[] sendBuffer)
        {
            return new CommandDelegate(ExecuteCommand).BeginInvoke(timeout, sendBuffer, callback, state);
        }

        public string EndRead(IAsyncResult asyncResult)
        {
            // The cast to AsyncResult works only for results produced by delegate BeginInvoke,
            // such as those from the two Begin methods; any other IAsyncResult throws
            // InvalidCastException. EndInvoke rethrows any exception raised by the read.
            var del = ((AsyncResult) asyncResult).AsyncDelegate;
            var data = del as ReadDelegate;
            if (data != null)
            {
                return data.EndInvoke(asyncResult);
            }

            var dataCommand = del as CommandDelegate;
            if (dataCommand != null)
            {
                return dataCommand.EndInvoke(asyncResult);
            }
            // Reached when the async result came from some other delegate type.
            throw new NfcCardReadException("Cannot end read Nfc");
        }

        public void AbortRead()
        {
            driver.CancelOperation();
        }

        public string ReadUid(int timeout)
        {
            return driver.GetUid(timeout);
        }

        public CardType CardType
        {
            // Int32.MaxValue is passed as the timeout, so when the ATR is empty the UID read it
            // triggers waits with practically no time limit.
            get { return driver.GetCardType(Int32.MaxValue); }
        }

        public string ExecuteCommand(int timeout, byte[] sendBuffer)
        {
            return driver.ExecuteCommand(timeout, ref sendBuffer);
        }
    }
}
