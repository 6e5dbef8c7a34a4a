using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	/// <summary>
	/// Does nothing with the attendant or the activity.
	/// </summary>
	public class DefaultAttendantActivityLoggingService : IAttendantActivityLoggingService
	{
		/// <summary>
		/// Records nothing; every activity passed in is dropped.
		/// </summary>
		public void Log(AttendantInformation attendant, AttendantActivity activity)
		{
		}
	}
}
