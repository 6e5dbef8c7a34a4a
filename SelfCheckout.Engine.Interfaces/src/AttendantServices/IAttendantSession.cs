/*
 * Disposable attendant session exposing non-null attendant information and access-right checks by
 * identifier.
 */
using System;

using Core.Types;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantSession : IDisposable
	{
		[NotNull]
		AttendantInformation AttendantInformation { get; }

		bool HasRightTo(string accessRightId);
	}
}
