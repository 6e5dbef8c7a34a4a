/*
 * Verifies an attendant asynchronously from non-null details and a provider factory, yielding a
 * disposable session that answers access-right checks; cancellable through the token.
 */
using System.Threading;
using System.Threading.Tasks;

using Core.Types;

using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantVerificationService
	{
		Task<IAttendantSession> Verify([NotNull] VerificationDetails verificationDetails,
			[NotNull] IAttendantCredentialsProviderFactory credentialsProviderFactory, CancellationToken cancellationToken);
	}
}
