/*
 * Aggregates performance indicators by name. A nested handler registered with the event service
 * receives PerformanceIndicatorNotification objects and passes their indicator to Put, which
 * merges it into a dictionary keyed by name. A timer handler writes each entry's count and average
 * duration to the log. The dictionary is the only shared state: notifications write to it and the
 * timer callback reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using log4net;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Measures
{
    public class PerformanceIndicatorCollector
    {
        private class PerformanceIndicatorNotificationHandler : INotificationHandler
        {
            private readonly PerformanceIndicatorCollector collector;

            public PerformanceIndicatorNotificationHandler(PerformanceIndicatorCollector collector)
            {
                this.collector = collector;
            }

            public void Handle(INotification notificationToHandle)
            {
                // The direct cast throws InvalidCastException if any other notification type
                // reaches this handler; NotificationType declares the one type it accepts.
                var pin = (PerformanceIndicatorNotification) notificationToHandle;
                collector.Put(pin.PerformanceIndicator);
            }

            public System.Type NotificationType { get { return typeof(PerformanceIndicatorNotification); } }
        }

        private readonly Dictionary<string, PerformanceIndicator> collected = new Dictionary<string, PerformanceIndicator>();

        readonly Timer timer = new Timer();

        private readonly ILog logger = LogManager.GetLogger(typeof(PerformanceIndicatorCollector));
        public PerformanceIndicatorCollector(IEventService eventService)
        {
            eventService.RegisterNotificationHandler(new PerformanceIndicatorNotificationHandler(this));
            timer.Elapsed += OnElapsedTime;
            timer.Interval = 3600000; // 60 * 60 * 1000 = 3600000 ms = 60 min
            timer.Start();
        }

        public void Put(PerformanceIndicator pi)
        {
            PerformanceIndicator existing;
            // An existing entry with the same name is replaced by the sum, e.g. stored (10 s, 2)
            // plus incoming (5 s, 1) becomes (15 s, 3); a new name is stored as given.
            lock (collected)
            {
                if (collected.TryGetValue(pi.Name, out existing))
                {
                    collected[pi.Name] = existing + pi;
                    return;
                }

                collected[pi.Name] = pi;
            }
        }

        public IEnumerable<PerformanceIndicator> GetAll()
        {
            // Returns a copy, so that the timer and other readers can enumerate it while Put runs.
            lock (collected)
                return collected.Values.ToList();
        }

        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            // Disabling the timer stops it from raising further Elapsed events until the logging
            // loop has finished.
            timer.Enabled = false;

            foreach (var pi in GetAll())
            {
                // The average is total seconds divided by count, e.g. 90 s over 3 samples logs 30
                // s; the two-argument constructor always sets the count to 1.
                logger.InfoFormat("Performance Indicator {0}: total count = {1}, average duration time = {2} s", pi.Name, pi.TotalCount, pi.TotalDurationTime.TotalSeconds/pi.TotalCount);
            }

            timer.Enabled = true;
        }
    }
}
