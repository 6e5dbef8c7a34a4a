/*
 * Attendant access and alerting: verifies an attendant, answers access-right checks, raises alerts
 * by object or by id and runs commands, while being observable separately for attendant
 * information, alert changes and command changes.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.Engine.AttendantNotification.Alerts;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Services.AttendantServices;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public interface IAttendantService : IObservable<AttendantInformation>, IObservable<AlertChange>, IObservable<AttendantCommandChange>
	{
		bool AttendantVerified { get; }
		AttendantInformation AttendantInformation { get; }
		bool HasRightTo(string accessRightId);
		Task<Permission> Verify(VerificationDetails verificationDetails);
		void NotifyAttendant(Alert alert);
		void NotifyAttendant(string alertId);
		CommandExecutionResult ExecuteCommand(CommandExecutionContext context);
	}
}
