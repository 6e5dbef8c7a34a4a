/*
 * Turns a name plus a start and an end time into an indicator with count 1 whose duration is
 * EndTime minus StartTime, e.g. an end 5 s after the start gives 5 s.
 */
using System;

namespace SelfCheckout.Engine.Measures
{
    internal class PerformanceIndicatorBuilder
    {
        public string PerformanceIndicatorName { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public PerformanceIndicator Build()
        {
            return new PerformanceIndicator(PerformanceIndicatorName, EndTime - StartTime);
        }
    }
}
