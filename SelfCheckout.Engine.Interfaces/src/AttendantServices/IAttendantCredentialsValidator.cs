/*
 * Checks credentials, optionally against an access right that may be null; the out message may be
 * null.
 */
using Core.Resources;
using Core.Types;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantCredentialsValidator
	{
		bool Validate([NotNull] AttendantCredentials credentials, [CanBeNull] string accessRight,
			[CanBeNull] out IMultiLangString errorMessage);
	}
}
