/*
 * Holds one named measure as a running total of elapsed time plus a count of samples, so the
 * average is total divided by count; instances cannot be changed and are merged with +.
 */
using System;

namespace SelfCheckout.Engine.Measures
{
    public class PerformanceIndicator
    {
        /// <summary>
        /// The result keeps the left-hand name and adds both totals and counts, e.g. (2 s, 1) + (4
        /// s, 2) gives (6 s, 3); names are not compared.
        /// </summary>
        public static PerformanceIndicator operator +(PerformanceIndicator lhs, PerformanceIndicator rhs)
        {
            return 
                new PerformanceIndicator(lhs.Name, lhs.TotalDurationTime + rhs.TotalDurationTime, lhs.TotalCount + rhs.TotalCount);
        }

        public string Name { get; private set; }

        public TimeSpan TotalDurationTime { get; private set; }

        public int TotalCount { get; private set; }

        public PerformanceIndicator(string name, TimeSpan durationTime)
        {
            Name = name;
            TotalDurationTime = durationTime;
            TotalCount = 1;
        }

        public PerformanceIndicator(string name, TimeSpan durationTime, int count)
        {
            Name = name;
            TotalDurationTime = durationTime;
            TotalCount = count;
        }

    }
}
