/*
 * A generic serial-port driver for testing. Setting Port opens it and hooks its events,
 * SendCommand writes raw text, and incoming bytes up to a carriage return are pushed to
 * subscribers as one string through a Subject. Write failures are logged and also sent to
 * subscribers as an "Exception ..." message.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Reactive.Subjects;
using CashRegister.Base.Interfaces;
using DeviceCommunication.Helpers;
using SelfCheckout.Devices.Interfaces;

namespace DeviceCommunication.TestDevices
{
    public class TestDriver : IDriver, IAllowDirectCommunication, IAllowMonitoring
    {
        private readonly object syncroot = new Object();

        private readonly Subject<string> stream = new Subject<string>();
                                 
        private SerialPort port;
        public SerialPort Port
        {
            get
            {
               return port;
            }
            set
            {
                port = value;
                // The setter needs a non-null port and raises the read timeout to at least 100 ms,
                // so a default infinite timeout of -1 becomes 100 and ReadByte in Read stops
                // waiting instead of blocking forever.
                if (port.ReadTimeout < 100)
                    port.ReadTimeout = 100;
                port.Open();                           
                port.DataReceived += Port_DataReceived; 
                port.ErrorReceived += Port_ErrorReceived;
            }
        }

        public void Dispose()
        {
            port?.Close();
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
            return stream.Subscribe(observer);
        }

        public void SendCommand(string command)
        {
            try
            {
                port.Write(command);
            }
            catch (Exception exception)
            {    
                DeviceCommunicationLoggingHelper.GetLogger().Error(exception.Message);
                // Subscribers see write failures in the same stream as device replies.
                stream.OnNext("Exception " + exception.Message);
            }
        }
        
        private void Port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            DeviceCommunicationLoggingHelper.GetLogger().Info("ErrorReceived");
            Read();
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            DeviceCommunicationLoggingHelper.GetLogger().Info("DataReceived");
            Read();
        }

        private void Read()
        {
            var piece = new List<byte>();
            // DataReceived and ErrorReceived fire on worker threads, and the lock keeps two reads
            // from splitting one reply between them.
            lock (syncroot)
            {
                try
                {
                    int data;
                    // Bytes are read one at a time until byte 13 (carriage return), which is kept,
                    // so "OK\r" is sent as "OK\r"; a timeout before it throws, and the bytes read
                    // so far are discarded.
                    while ((data = port.ReadByte()) >= 0)
                    {
                        piece.Add((byte)data);
                        if (data == 13)
                            break;
                    }

                }
                catch (Exception exception)
                {
                    DeviceCommunicationLoggingHelper.GetLogger().Error("Exception: " + exception.Message);
                    return;
                }
            }
            DeviceCommunicationLoggingHelper.GetLogger().Info("Got msg: " + Encoding.Default.GetString(piece.ToArray()));
            // Bytes are decoded with the system's default ANSI code page, and OnNext runs outside
            // the lock.
            stream.OnNext(Encoding.Default.GetString(piece.ToArray()));
        }
    }
}
