/*
 * Drives the scale over a serial port. Setting Port opens it and starts two threads: a reader that
 * splits the incoming bytes into packets by their first letter and puts each on a blocking queue,
 * and a processor that takes them off in order and hands them to the communication controller.
 * Weighing, taring, direct commands and subscriptions are forwarded to that controller, and the
 * settings properties edit the ScaleSettings object it was given.
 */
using CashRegister.Base.Interfaces;
using Core.LowLevelTools;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Drivers.Scales.Wintec.Commands;
using SelfCheckout.Drivers.Scales.Wintec.Entities;
using SelfCheckout.Drivers.Scales.Wintec.Helpers;
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;
using SelfCheckout.Tools;
using System;
using System.IO.Ports;
using System.Reactive.Subjects;
using System.Threading;

namespace SelfCheckout.Drivers.Scales.Wintec
{
    internal class ScaleS373Driver : ISecurityScaleDriver, IAllowDirectCommunication, IAllowMonitoring, IObservable<string>
    {
        #region Private fields

        /// <summary>
        /// Passes packets from the reader thread to the processor thread; once abandoned, the
        /// processor leaves its loop on AbandonedBlockingQueueException.
        /// </summary>
        private readonly BlockingQueue<ScaleResponsePacket> responseQueue = new BlockingQueue<ScaleResponsePacket>();

        /// <summary>
        /// The same instance is passed to the controller when Port is set, so the properties below
        /// edit the object the controller was given.
        /// </summary>
        private readonly ScaleSettings settings = new ScaleSettings();

        private SerialPort port;

        /// <summary>
        /// Poll-based serial port reader.
        /// </summary>
        private SerialPortPollReader polling;

        private ScaleS373CommunicationController scaleS373CommunicationController;

        #endregion


        #region Public methods
        /// <summary>
        /// Port must be set first: until then the controller field is null and both calls throw
        /// NullReferenceException.
        /// </summary>
        public int GetWeight() => scaleS373CommunicationController.GetWeight();
        
        public int Tare() => scaleS373CommunicationController.Tare();

        #endregion


        /// <summary>
        /// Disposes the driver.
        /// </summary>
        public void Dispose()
        {
            // Abandoning first lets the processor thread leave its blocking Get before the
            // controller it forwards packets to is disposed.
            responseQueue.Abandon();
            scaleS373CommunicationController?.Dispose();
            port?.Dispose();
        }

        /// <summary>
        /// Sends a command via serial port.
        /// </summary>
        /// <param name="command">command to send</param>
        public void SendCommand(string command)
        {
            // Before Port is set there is no controller, and the command is dropped.
            scaleS373CommunicationController?.SendDirectCommand(command);
        }

        /// <summary>
        /// Subscribes to the direct command response
        /// </summary>
        /// <param name="observer">the observer</param>
        /// <returns>disposable object</returns>
        public IDisposable Subscribe(IObserver<string> observer) =>
            scaleS373CommunicationController?.Subscribe(observer) ?? new Subject<string>();


        #region Public properties

        /// <summary>
        /// Precision and accuracy type for the scale.
        /// </summary>
        public ScaleSettings.PrecisionAccuracyType PrecisionAccuracy
        {
            get => settings.PrecisionAccuracy;
            set => settings.PrecisionAccuracy = value;
        }

        /// <summary>
        /// Maximum weight that the scale can weigh.
        /// </summary>
        public int FullRange
        {
            // The settings packet multiplies the reported range by 1000, so FULL:60.00 becomes
            // 60000, the same as the ScaleSettings default.
            get => settings.FullRange;
            set => settings.FullRange = value;
        }

        /// <summary>
        /// Maximum weight that can be weighed with the minimal error.
        /// Normally the scale is factory-calibrated for the full range of weights.
        /// </summary>
        public int MidRange
        {
            get => settings.MidRange;
            set => settings.MidRange = value;
        }

        /// <summary>
        /// Number of the numbers after the decimal point.
        /// </summary>
        public int BitsAfterDecimalPoint
        {
            get => settings.BitsAfterDecimalPoint;
            set => settings.BitsAfterDecimalPoint = value;
        }

        /// <summary>
        /// Index of the weight unit division value in the Single accuracy (i.e. normal weighing)
        /// precision mode.
        /// </summary>
        public int IndexOfDivisionValueForSinglePrecision
        {
            get => settings.IndexOfDivisionValueForSinglePrecision;
            set => settings.IndexOfDivisionValueForSinglePrecision = value;
        }

        /// <summary>
        /// Index of the weight unit division value in the Double accuracy
        /// (i.e. float count) precision mode.
        /// </summary>
        public int IndexOfDivisionValueForDoublePrecision
        {
            get => settings.IndexOfDivisionValueForDoublePrecision;
            set => settings.IndexOfDivisionValueForDoublePrecision = value;
        }

        /// <summary>
        /// Conversion ratio between the hardware and actual weights.
        /// </summary>
        public decimal WeightConversionRatio
        {
            get => settings.WeightConversionRatio;
            set => settings.WeightConversionRatio = value;
        }

        /// <summary>
        /// Used serial port read timeout in milliseconds.
        /// </summary>
        public int ReadTimeout
        {
            get => settings.ReadTimeout;
            set => settings.ReadTimeout = value;
        }

        public SerialPort Port
        {
            get => port;
            set
            {
                port = value;
                // Built before the port opens and the threads start, because the processor thread
                // forwards every packet to this field and would fail on null.
                scaleS373CommunicationController = new ScaleS373CommunicationController(
                    new ConcurrencyProvider(),
                    new ScaleCommandProcessor(port),
                    settings: settings,
                    isCommandsProcessingSynchronous: true
                    );
                // Opened before the threads start: the read loop runs only while Port.IsOpen, so a
                // closed port would end it at once.
                port.Open();
                polling = new SerialPortPollReader(port);
                // On shutdown the queue is abandoned, which wakes the processor thread from its
                // blocking Get so it can exit.
                ThreadManager.Instance.ShutdownEvent += () => responseQueue.Abandon();
                ThreadManager.Instance.CreateAndStartThread(ReadDataThreadProc);
                ThreadManager.Instance.CreateAndStartThread(ProcessDataThreadProc);
                // Runs last, once both threads are up, so whatever the scale sends in reply is
                // already being read and dispatched.
                scaleS373CommunicationController.ResumeSendingWeights();
            }
        }

        private void ReadDataThreadProc()
        {
            // True while a settings packet is being collected; see the 'M' case.
            bool continuousOutput = false;
            try
            {
                // Bytes before the first recognised header gather here, so the first header always
                // queues a GarbageResponsePacket, empty or not.
                ScaleResponsePacketBuilder builder = new GarbageResponsePacketBuilder();
                while (ThreadManager.Instance.IsRunning && Port.IsOpen)
                {
                    var buffer = new byte[] { 10 };
                    if (polling.Read(buffer, 0, 1) > 0)
                    {
                        // A packet is queued only when the next header byte arrives: 'R' starts a
                        // command reply, 'W' a weight packet, 'M' a settings packet. For example,
                        // in WGT:...\r\nRET:OK\r\n the weight packet is queued when 'R' is read,
                        // while the reply waits in its builder for the next header.
                        switch (buffer[0])
                        {
                            case (byte) 'R':
                                continuousOutput = false;
                                responseQueue.Put(builder.Build());
                                builder = new CommandResponsePacketBuilder();
                                break;
                            case (byte) 'M':
                                if (!continuousOutput)
                                {
                                    continuousOutput = true;
                                    // A settings packet has a second 'M' in MID:, so while one is
                                    // open further 'M' bytes stay content instead of splitting it;
                                    // only 'R' or 'W' ends that state.
                                    responseQueue.Put(builder.Build());
                                    builder = new SettingsResponsePacketBuilder();
                                }
                                break;
                            case (byte) 'W':
                                continuousOutput = false;
                                responseQueue.Put(builder.Build());
                                builder = new WeightResponsePacketBuilder();
                                break;
                        }

                        // Appended after the switch so the header byte becomes the first byte of
                        // the new packet.
                        builder.Append(buffer[0]);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Feeds queued packets to the controller one at a time in arrival order; the loop ends
        /// when the queue is abandoned or the thread aborted.
        /// </summary>
        private void ProcessDataThreadProc()
        {
            try
            {
                while (ThreadManager.Instance.IsRunning)
                {
                    ScaleResponsePacket p = responseQueue.Get();
                    scaleS373CommunicationController.SignalScaleResponsePacket(p);
                }
            }
            catch (AbandonedBlockingQueueException)
            {
            }
            catch (ThreadAbortException)
            {
            }

        }
        #endregion

    }
}
