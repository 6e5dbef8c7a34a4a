/*
 * Produces an attendant session for a local request and asks for credentials only when no
 * attendant is already verified. If one is verified, a session is returned only when that
 * attendant holds the required right, with no prompt. Otherwise the local origin is reserved for
 * verification. A credentials provider from the factory then validates the entered credentials
 * through the nested validator, which calls VerifyAttendant, and a session is created afterwards.
 * The finally block releases the reservation once the try has been entered.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Resources;
using Core.Tools;
using Core.Types;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class AttendantVerificationService : IAttendantVerificationService
	{
		public AttendantVerificationService(IAttendantService attendantService)
		{
			this.attendantService = attendantService;
		}

		public async Task<IAttendantSession> Verify(VerificationDetails verificationDetails,
			IAttendantCredentialsProviderFactory credentialsProviderFactory, CancellationToken cancellationToken)
		{
			IAttendantSession attendantSession = null;

			// This fast path neither prompts nor reserves. A verified attendant who lacks the
			// right gets null.
			if (attendantService.IsAttendantVerified(LocalAttendantSessionManager.OriginId))
			{
				if (attendantService.HasRightTo(LocalAttendantSessionManager.OriginId, verificationDetails.AccessRight))
				{
					attendantSession = attendantService.CreateSession(LocalAttendantSessionManager.OriginId);
					attendantService.LogActivity(attendantSession,
						new AttendantActivity(AttendantActivity.Type.Verification, $"{true}"));
				}
				return attendantSession;
			}

			// If another verification holds the slot, this throws before the try is entered, so
			// StopVerification is not called for it.
			attendantService.StartVerification(LocalAttendantSessionManager.OriginId);
			try
			{
				IAttendantCredentialsProvider attendantCredentialsProvider = credentialsProviderFactory.Create();
				await attendantCredentialsProvider.ValidateCredentials(
					verificationDetails, new AttendantCredentialsValidator(attendantService), cancellationToken);

				// Runs only after ValidateCredentials returns normally. The session uses whatever
				// attendant the local manager holds at that point.
				attendantSession = attendantService.CreateSession(LocalAttendantSessionManager.OriginId);
				attendantService.LogActivity(attendantSession,
					new AttendantActivity(AttendantActivity.Type.Verification,
						$"{attendantSession.HasRightTo(verificationDetails.AccessRight)}"));
			}
			catch (TaskCanceledException)
			{
				//user canceled verification, do nothing
			}
			catch (Exception e)
			{
				// The method then returns whatever session was created before the failure, which
				// is null if CreateSession had not yet run.
				Log.Instance.LogError($"{e.Message}\n{e.StackTrace}");
			}
			finally
			{
				attendantService.StopVerification(LocalAttendantSessionManager.OriginId);
			}
			return attendantSession;
		}

		private readonly IAttendantService attendantService;

		private class AttendantCredentialsValidator : IAttendantCredentialsValidator
		{
			public AttendantCredentialsValidator([NotNull] IAttendantService attendantService)
			{
				this.attendantService = attendantService;
			}

			/// <summary>
			/// Monitor.TryEnter does not wait, so a concurrent second Validate on the same
			/// validator fails at once with "label.cannotLogin" instead of blocking. Each exception
			/// type maps to its own localisation key, and success returns true with a null message.
			/// </summary>
			public bool Validate(AttendantCredentials credentials, string accessRight, out IMultiLangString errorMessage)
			{
				if (!Monitor.TryEnter(sync))
				{
					errorMessage = MultiLangStringFactory.Create("label.cannotLogin");
					return false;
				}
				try
				{
					attendantService.VerifyAttendant(LocalAttendantSessionManager.OriginId,
						new VerifyUserRequest()
						{
							Username = credentials.Username,
							Password = credentials.Password,
							IdentificationInfo = credentials.IdentificationInfo
						}, accessRight);

					errorMessage = null;
					return true;

				}
				catch (AttendantAlreadyLoggedException)
				{
					errorMessage = MultiLangStringFactory.Create("label.scoLocked"); ;
					return false;
				}
				catch (AttendantAccessDeniedException)
				{
					errorMessage = MultiLangStringFactory.Create("label.accessDenied"); ;
					return false;
				}
				catch (AttendantNotFoundException)
				{
					errorMessage = MultiLangStringFactory.Create("label.cashierNotFound");
					return false;
				}
				catch (Exception)
				{
					errorMessage = MultiLangStringFactory.Create("label.cannotLogin"); ;
					return false;
				}
				finally
				{
					Monitor.Exit(sync);
				}
			}

			private readonly IAttendantService attendantService;
			/// <summary>
			/// Each Verify call creates a new validator, and with it a new lock.
			/// </summary>
			private readonly object sync = new object();
		}
	}
}
