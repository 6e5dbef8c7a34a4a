/*
 * Imitates the S373 driver without hardware. The nested Emitter stands in for the command
 * processor: instead of writing to a port it puts ready-made packets on a blocking queue, a fixed
 * weight packet every 100 ms and a fixed reply to each tare or settings write. A processing thread
 * takes those packets off the queue and hands them to the communication controller, as the real
 * driver does, so GetWeight and Tare go through the same controller logic. Dispose stops the
 * emitter, abandons the queue and disposes the controller.
 */
using System;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.Types;
using log4net;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Drivers.Scales.Wintec.Commands;
using SelfCheckout.Drivers.Scales.Wintec.Entities;
using SelfCheckout.Drivers.Scales.Wintec.Helpers;
using SelfCheckout.Drivers.Scales.Wintec.ResponsePackets;
using SelfCheckout.Tools;
using Core.Multithreading;

namespace SelfCheckout.Drivers.Scales.Wintec
{
    internal class ScaleS373DriverEmulator : ISecurityScaleDriver
    {
        #region Nested classes
        /// <summary>
        /// Answers commands by queuing packets rather than sending bytes; the queue is the one the
        /// driver's processing thread reads.
        /// </summary>
        private class Emitter : IScaleCommandProcessor
        {
            private readonly BlockingQueue<ScaleResponsePacket> responseQueue;

            private IDisposable subscription;

            public Emitter(BlockingQueue<ScaleResponsePacket> responseQueue)
            {
                this.responseQueue = responseQueue;
            }

            public void Tare(long tare)
            {
                // The tare value is ignored; every tare request gets the same RET:NG command
                // packet.
                responseQueue.Put(CreateCommandResponsePacket("RET:NG\r\n"));
            }

            /// <summary>
            /// Weights come from the timer regardless, so this and SendDirectCommand have nothing
            /// to do.
            /// </summary>
            public void ResumeSendingWeights()
            {
            }

            public void WriteScaleSettings(ScaleSettings settings)
            {
                responseQueue.Put(CreateCommandResponsePacket("RET:OK\r\n"));
            }

            public void SendDirectCommand(string command)
            {
            }

            public void Start()
            {
                // Subscribing with no handlers is enough because the work happens in Do on each
                // tick; Observable.Interval ticks on a scheduler thread, not the processing
                // thread. The subscription is kept so Stop can end the ticks.
                subscription = Emit().Subscribe();
            }

            /// <summary>
            /// Does nothing if Start was never called.
            /// </summary>
            public void Stop() => subscription?.Dispose();

            /// <summary>
            /// Traced through WeightResponsePacket: byte 4 is the character '5' (value 53), whose
            /// bits 1 and 4 set WeightStable and Tared; bytes from index 5 up to 'P' parse as net
            /// weight 0.38 and those after 'P' up to CR as tare 0.50. The packet starts with WGT:,
            /// contains 'P' and ends in CR LF, so IsValid returns true.
            /// </summary>
            private IObservable<long> Emit() =>
                Observable.Interval(TimeSpan.FromMilliseconds(100))
                    .Do(v => { responseQueue.Put(CreateWeightResponsePacket("WGT:5  0.38P  0.50\r\n")); });

            private ScaleResponsePacket CreateWeightResponsePacket([NotNull] string content) =>
                new WeightResponsePacket(Encoding.ASCII.GetBytes(content));

            private ScaleResponsePacket CreateCommandResponsePacket([NotNull] string content) =>
                new CommandResponsePacket(Encoding.ASCII.GetBytes(content));
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Given its own settings object with a 2000 ms read timeout; the settings field below
        /// reaches it only through UpdateSettings in the constructor.
        /// </summary>
        private readonly ScaleS373CommunicationController scaleS373CommunicationController;

        private readonly BlockingQueue<ScaleResponsePacket> responseQueue = new BlockingQueue<ScaleResponsePacket>();

        private readonly ScaleSettings settings = new ScaleSettings();

        private readonly Emitter emitter;
        #endregion

        public ScaleS373DriverEmulator()
        {
            // Created first because the controller takes it as its command processor.
            emitter = new Emitter(responseQueue);
            scaleS373CommunicationController = new ScaleS373CommunicationController(
                new ConcurrencyProvider(), emitter,
                settings: new ScaleSettings
                {
                    ReadTimeout = 2000,
                    WeightConversionRatio = 1
                }, isCommandsProcessingSynchronous: true);

            // Ticks may start before the processing thread exists; their packets stay in the queue
            // until that thread calls Get.
            emitter.Start();
            // Abandoning the queue on shutdown wakes the processing thread from Get so it exits.
            ThreadManager.Instance.ShutdownEvent += () => responseQueue.Abandon();
            ThreadManager.Instance.CreateAndStartThread(ProcessDataThreadProc);
            scaleS373CommunicationController.ResumeSendingWeights();
            scaleS373CommunicationController.UpdateSettings(settings);
        }

        #region Public methods
        public int GetWeight() => scaleS373CommunicationController.GetWeight();

        public int Tare() => scaleS373CommunicationController.Tare();

        /// <summary>
        /// Disposes the driver.
        /// </summary>
        public void Dispose()
        {
            // Stopped first so the timer stops adding packets before the queue is abandoned.
            emitter?.Stop();
            responseQueue.Abandon();
            scaleS373CommunicationController?.Dispose();
        }
        #endregion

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
        #endregion

        /// <summary>
        /// Same loop as in the real driver: forwards queued packets in order and ends when the
        /// queue is abandoned or the thread aborted.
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

    }
}
