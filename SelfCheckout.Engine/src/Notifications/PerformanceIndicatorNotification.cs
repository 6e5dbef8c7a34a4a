/*
 * Carries one measured performance indicator to the collector.
 */
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Measures;

namespace SelfCheckout.Engine.Notifications
{
	public class PerformanceIndicatorNotification : INotification
	{
		public PerformanceIndicatorNotification(PerformanceIndicator performanceIndicator)
		{
			PerformanceIndicator = performanceIndicator;
		}

		public PerformanceIndicator PerformanceIndicator { get; }

		/// <summary>
		/// nameof yields the class name at compile time, so renaming the class changes this value.
		/// </summary>
		public string NotificationName => nameof(PerformanceIndicatorNotification);

		/// <summary>
		/// The null-conditional makes this null, instead of throwing, when no indicator was given.
		/// </summary>
		public string AdditionalLogInfo => PerformanceIndicator?.ToString();
	}
}
