/*
 * Polls one security scale on a background thread and turns its readings into a stream of
 * ScaleStateChangedEvent values for subscribers. The constructor starts the Monitor loop at once.
 * Each pass either reads a weight or catches a failure, and ProcessNewWeight or ProcessNewError
 * compares the result with InternalState so that only changes are published. The BehaviorSubject
 * keeps the latest event, so a late subscriber still gets the current state. Tare goes straight to
 * the scale on the caller's thread, outside the polling loop.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.Multithreading;
using log4net;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController
{
    public class ScaleMonitor : IObservable<ScaleStateChangedEvent>
    {
        private readonly ScaleMonitorConfiguration configuration;
        private readonly ISecurityScale scale;

        private readonly BehaviorSubject<ScaleStateChangedEvent> scaleStateStream =
            new BehaviorSubject<ScaleStateChangedEvent>(new ScaleStateChangedEvent(0));

        /// <summary>
        /// Holds the last published weight and error, which only the polling thread reads and
        /// writes through the two Process methods.
        /// </summary>
        private readonly InternalState internalState = new InternalState();


        private readonly ILog logger = LogManager.GetLogger(typeof(ScaleMonitor));

        public ScaleMonitor(ScaleMonitorConfiguration configuration, ISecurityScale scale)
        {
            this.configuration = configuration;
            this.scale = scale;
            ThreadManager.Instance.CreateAndStartThread(new ThreadStart(Monitor));
        }

        public IDisposable Subscribe(IObserver<ScaleStateChangedEvent> observer)
        {
            return scaleStateStream.Subscribe(observer);
        }

        public int Tare()
        {
            return scale.Tare();
        }

        private void ProcessNewWeight(int weight)
        {
            // A repeated reading is dropped only while no error is recorded: readings of 120, 120,
            // 130 publish 120 and 130, and after an error a reading of 130 publishes again.
            if (internalState.Error == ScaleErrorCode.NoError && internalState.LastKnownWeight == weight) return;
            internalState.Error = ScaleErrorCode.NoError;
            internalState.LastKnownWeight = weight;
            logger.InfoFormat("Weighing read success: weight = {0}", weight);
            scaleStateStream.OnNext(new ScaleStateChangedEvent(internalState.Error, internalState.LastKnownWeight));
        }

        private void ProcessNewError(ScaleErrorCode error)
        {
            if (internalState.Error == error) return;
            internalState.Error = error;
            // Only this error code resets the stored weight to 0; any other error keeps the last
            // weight in the published event.
            if (error == ScaleErrorCode.NoWaitPossible)
            {
                internalState.LastKnownWeight = 0;
            }

            logger.InfoFormat("Weighing read error: error code = {0}", Enum.GetName(typeof(ScaleErrorCode), error));
            scaleStateStream.OnNext(new ScaleStateChangedEvent(internalState.Error, internalState.LastKnownWeight));
        }

        private void Monitor()
        {
            try
            {
                while (ThreadManager.Instance.IsRunning)
                {
                    try
                    {
                        // With no scale, weight is null, so nothing is published and the loop only
                        // sleeps.
                        var weight = scale?.GetWeight();
                        if (weight.HasValue)
                        {
                            ProcessNewWeight(weight.Value);
                        }
                    }
                    catch (ScaleException ex)
                    {
                        ProcessNewError(ex.ErrorCode);
                    }
                    catch (Exception ex)
                    {
                        // Unexpected failures are logged in full but reach subscribers only as
                        // GeneralError, once until the code changes.
                        logger.Error(ex);
                        ProcessNewError(ScaleErrorCode.GeneralError);
                    }

                    // The pause also runs after failures, so a failing scale is retried at the
                    // configured interval.
                    Thread.Sleep(configuration.TimeToWaitBetweenTwoReads);
                }
            }
            catch (ThreadAbortException)
            { }
        }

        private class InternalState
        {
            public int LastKnownWeight { get; set; }

            public ScaleErrorCode Error { get; set; }
        }
    }
}
