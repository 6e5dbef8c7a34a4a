/*
 * Coordinates attendant login and permission checks across several session managers, each bound to
 * one request origin id. StartVerification reserves a verification for an origin. VerifyAttendant
 * then checks the credentials against the cash register service, and StopVerification releases the
 * reservation. The verified attendant is stored on the matching manager, which CreateSession then
 * uses. Every manager's attendant changes are forwarded into one BehaviorSubject that subscribers
 * of this service observe. Lookups by origin use Single, so an origin with zero or several
 * managers counts as a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Core.Types;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class AttendantService
		: IAttendantService, IObservable<AttendantInformation>
	{
		public AttendantService(IEnumerable<IAttendantSessionManager> attendantSessionManagers
			, IScoStateService scoStateService
			, IAttendantActivityLoggingService attendantActivityLoggingService
			, CashRegister.LorleRelRegisterService cashRegisterService
			)
		{
			// Copies the injected sequence so it is enumerated once and stays fixed.
			this.attendantSessionManagers = new List<IAttendantSessionManager>(attendantSessionManagers);
			this.scoStateService = scoStateService;
			this.attendantActivityLoggingService = attendantActivityLoggingService;
			this.cashRegisterService = cashRegisterService;
			//subscribe all managers
			this.attendantSessionManagers.ToList().ForEach(asm =>
			{
				// These forwarding subscriptions are kept for the service's lifetime.
				asm.Subscribe(ai => attendantObservable.OnNext(ai));
			});
		}

		/// <summary>
		/// True only when the origin maps to exactly one manager, the workstation is not Locked and
		/// that manager holds attendant information. Any exception, including a failed Single,
		/// gives false.
		/// </summary>
		public bool IsAttendantVerified(string requestOriginId)
		{
			try
			{
				//validity of this check depends on fact, that manager cannot switch its state (but state can be switched when attended maode is enabled)
				var attendantSessionManager = attendantSessionManagers.Single(asm => asm.RequestOriginIdAllowed == requestOriginId);

				return scoStateService.CurrentState.WorkstationMode != ScoStateWorkstationMode.Locked
				       && attendantSessionManager.AttendantInformation != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void StartVerification(string requestOriginId)
		{
			// Checks and assigns under one lock, so two concurrent starters cannot both pass the
			// null check. The second gets AttendantPendingVerificationException until
			// StopVerification clears the slot.
			lock (syncAttendantVerification)
			{
				if (AttendantVerificationInRequester != null)
				{
					throw new AttendantPendingVerificationException();
				}

				AttendantVerificationInRequester = requestOriginId;
			}
		}

		public void StopVerification(string requestOriginId)
		{
			// A slot held by a different origin cannot be released from here. The same origin, or
			// an empty slot, clears it.
			if (AttendantVerificationInRequester != null && AttendantVerificationInRequester != requestOriginId)
			{
				throw new AttendantPendingVerificationException();
			}

			AttendantVerificationInRequester = null;
		}

		/// <summary>
		/// On success, the manager for requestOriginId holds the verified username. Failures
		/// surface as exceptions, which AttendantVerificationService maps to messages.
		/// </summary>
		public void VerifyAttendant(string requestOriginId, VerifyUserRequest verifyUserRequest, string accessRight)
		{
			if (AttendantVerificationInRequester != null && AttendantVerificationInRequester != requestOriginId)
			{
				throw new AttendantPendingVerificationException();
			}

			IAttendantSessionManager attendantSessionManager;
			try
			{
				// A missing or duplicate manager surfaces as AttendantAlreadyLoggedException, the
				// same type used for the locked-workstation mismatch below.
				attendantSessionManager = attendantSessionManagers.Single(asm => asm.RequestOriginIdAllowed == requestOriginId);
			}
			catch (Exception)
			{
				throw new AttendantAlreadyLoggedException();
			}

			// On a locked workstation, only the attendant already logged in may verify again. E.g.
			// with user A stored, a request for user B is refused before the cash register is
			// asked. A null request username skips this pre-check.
			if (scoStateService.CurrentState.WorkstationMode == ScoStateWorkstationMode.Locked
				&& attendantSessionManager.AttendantInformation != null
				&& verifyUserRequest.Username != null
				&& attendantSessionManager.AttendantInformation.Username != verifyUserRequest.Username)
			{
				throw new AttendantAlreadyLoggedException();
			}

			var response = cashRegisterService.VerifyUser(verifyUserRequest);
			if (response.Success)
			{
				// Repeats the check with the username returned by the register, which covers
				// requests that identify the attendant without a username.
				if (scoStateService.CurrentState.WorkstationMode == ScoStateWorkstationMode.Locked
					&& attendantSessionManager.AttendantInformation != null
					&& attendantSessionManager.AttendantInformation.Username != response.Username)
				{
					throw new AttendantAlreadyLoggedException();
				}
				// Without an access right, the login is logged here. With one, logging waits for
				// the rights check below.
				if (string.IsNullOrWhiteSpace(accessRight))
					LogActivity(null, new AttendantActivity(AttendantActivity.Type.Login, null));
				attendantSessionManager.AttendantInformation = new AttendantInformation
				{
					Username = response.Username
				};
			}
			else
			{
				LogActivity(null, new AttendantActivity(AttendantActivity.Type.Login, @"label.cashierNotFound"));
				throw new AttendantNotFoundException();
			}
			// The rights check runs after the attendant is stored, so a denial has to clear it
			// again.
			if (!string.IsNullOrWhiteSpace(accessRight))
			{
				VerifyPermissionsRequest request = new VerifyPermissionsRequest()
				{
					Username = attendantSessionManager.AttendantInformation.Username,
					AccessRightId = accessRight
				};
				var verifyUserRightsResponse = cashRegisterService.VerifyUserRights(request);
				if (verifyUserRightsResponse.IsGranted)
				{
					LogActivity(null, new AttendantActivity(AttendantActivity.Type.Login, null));
					return;
				}
				else
				{
					attendantSessionManager.AttendantInformation = null; //rollback
					LogActivity(null, new AttendantActivity(AttendantActivity.Type.Login, @"label.accessDenied"));
					throw new AttendantAccessDeniedException();
				}
			}
		}

		/// <summary>
		/// Returns null when the origin does not map to exactly one manager.
		/// </summary>
		public IAttendantSession CreateSession(string requestOriginId)
		{
			IAttendantSessionManager attendantSessionManager;
			try
			{
				attendantSessionManager = attendantSessionManagers.Single(asm => asm.RequestOriginIdAllowed == requestOriginId);
			}
			catch (Exception)
			{
				return null;
			}
			return attendantSessionManager.CreateSession();
		}

		/// <summary>
		/// False when no attendant is logged in. A blank access right counts as granted through
		/// HasUserRightTo. Any exception, including from the register call, gives false.
		/// </summary>
		public bool HasRightTo(string requestOriginId, string accessRightId)
		{
			try
			{
				var attendantSessionManager = attendantSessionManagers.Single(asm => asm.RequestOriginIdAllowed == requestOriginId);
				bool allowed = attendantSessionManager.AttendantInformation != null;
				if (allowed)
				{
					allowed = HasUserRightTo(attendantSessionManager.AttendantInformation.Username, accessRightId);
				}
				return allowed;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// If attendantSession is given, its AttendantInformation must not be null. The attendant
		/// is attached only when its username is not blank; otherwise the entry is logged without
		/// an attendant.
		/// </summary>
		public void LogActivity(IAttendantSession attendantSession, AttendantActivity activity)
		{
			AttendantInformation attendant = null;
			if (attendantSession != null && !string.IsNullOrWhiteSpace(attendantSession.AttendantInformation.Username))
			{
				attendant = attendantSession.AttendantInformation;
			}
			attendantActivityLoggingService.Log(attendant, activity);
		}

		public IDisposable Subscribe(IObserver<AttendantInformation> observer)
		{
			return attendantObservable.Subscribe(observer);
		}

		private bool HasUserRightTo(string username, string accessRightId)
		{
			if (string.IsNullOrWhiteSpace(accessRightId))
			{
				return true;
			}

			var request = new VerifyPermissionsRequest()
			{
				Username = username,
				AccessRightId = accessRightId
			};
			return cashRegisterService.VerifyUserRights(request).IsGranted;
		}

		private readonly object syncAttendantVerification = new object();
		/// <summary>
		/// Every read and write of the pending requester goes through syncAttendantVerification.
		/// Null means no verification is in progress.
		/// </summary>
		private string AttendantVerificationInRequester
		{
			get
			{
				lock (syncAttendantVerification)
				{
					return attendantVerificationRequester;
				}
			}
			set
			{
				lock (syncAttendantVerification)
				{
					attendantVerificationRequester = value;
				}
			}
		}

		/// <summary>
		/// A BehaviorSubject replays its latest value, so a new subscriber first receives null
		/// until a manager publishes an attendant.
		/// </summary>
		private readonly BehaviorSubject<AttendantInformation> attendantObservable = new BehaviorSubject<AttendantInformation>(null);
		private readonly List<IAttendantSessionManager> attendantSessionManagers;
		private readonly IScoStateService scoStateService;
		private string attendantVerificationRequester = null;
		private readonly CashRegister.LorleRelRegisterService cashRegisterService;
		private readonly IAttendantActivityLoggingService attendantActivityLoggingService;
	}
}
