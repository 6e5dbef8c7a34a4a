/*
 * Asynchronous contract taking verification details and a non-null validator; the returned Task
 * represents the check and can be cancelled through the token.
 */
using System.Threading;
using System.Threading.Tasks;

using Core.Types;

using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantCredentialsProvider
	{
		Task ValidateCredentials([NotNull] VerificationDetails verificationDetails,
			[NotNull] IAttendantCredentialsValidator validator, CancellationToken cancellationToken);
	}
}
