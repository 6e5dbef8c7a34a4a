/*
 * Computes when a scheduled request should next run, using a daily window from StartTime to
 * EndTime and a MinuteSpan step; startDate keeps the current window's start between calls.
 */
using System;

namespace Core.Ixbetor.Schedule
{
	class NextScheduleRunTimeProvider
	{
		private readonly IxbetorRequestSchedule requestSchedule;
		private DateTime? startDate;
		private static readonly TimeSpan OneDaySpan = new TimeSpan(1, 0, 0, 0);

		public NextScheduleRunTimeProvider(IxbetorRequestSchedule schedule)
		{
			requestSchedule = new IxbetorRequestSchedule
			{
				StartTime = schedule.StartTime,
				EndTime = schedule.EndTime,
				MinuteSpan = schedule.MinuteSpan
			};
			// A window that crosses midnight gets an end later than 24 hours, so 22:00 to 02:00
			// becomes 22:00 to 26:00.
			if (requestSchedule.EndTime < requestSchedule.StartTime)
			{
				requestSchedule.EndTime += OneDaySpan;
			}
		}

		public DateTime GetNextScheduledRunTime(DateTime now)
		{
			// Inside the remembered window, steps MinuteSpan from now without changing startDate.
			if ( startDate.HasValue && startDate.Value <= now && now <= startDate.Value.Date + requestSchedule.EndTime )
			{
				return now + new TimeSpan(0, 0, requestSchedule.MinuteSpan, 0);
			}

			if (now < now.Date + requestSchedule.StartTime)
			{
				startDate = now.Date + requestSchedule.StartTime;
			}
			else if (now.Date + requestSchedule.StartTime <= now && now <= now.Date + requestSchedule.EndTime)
			{
				startDate = now + new TimeSpan(0, 0, requestSchedule.MinuteSpan, 0);
			}
			else
			{
				startDate = now.Date + requestSchedule.StartTime + OneDaySpan;
			}

			return startDate.Value;
		}
	}
}
