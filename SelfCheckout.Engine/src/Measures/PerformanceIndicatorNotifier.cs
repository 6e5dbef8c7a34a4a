/*
 * Times one named activity. StartMeasure stamps the start time, and EndMeasure stamps the end time
 * and publishes the built indicator on the UI thread through the event aggregator. One builder is
 * reused for every measurement, so a new StartMeasure overwrites the previous start. EndMeasure
 * publishes even when no measure was started; IsMeasureStarted lets callers check first.
 */
using ca = Caliburn.Micro;
using Caliburn.Micro;
using SelfCheckout.Engine.Notifications;
using System;

namespace SelfCheckout.Engine.Measures
{
    public abstract class PerformanceIndicatorNotifier
    {
        private bool isMeasureStarted;

        private readonly ca.IEventAggregator eventAggregator;

        private readonly PerformanceIndicatorBuilder builder;

        protected PerformanceIndicatorNotifier(string performanceIndicatorName, ca.IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            builder = new PerformanceIndicatorBuilder {PerformanceIndicatorName = performanceIndicatorName };
        }

        public void StartMeasure()
        {
            builder.StartTime = DateTime.Now;
            isMeasureStarted = true;
        }

        public void EndMeasure()
        {
            builder.EndTime = DateTime.Now;
            isMeasureStarted = false;
            this.eventAggregator.PublishOnUIThread(new PerformanceIndicatorNotification(builder.Build()));
        }

        public bool IsMeasureStarted()
        {
            return isMeasureStarted;
        }
    }
}
