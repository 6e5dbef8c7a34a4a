/*
 * Session manager for requests from the local workstation, identified by the fixed origin id
 * "LocalRequest". Setting AttendantInformation stores the value, publishes it to subscribers and
 * logs the username. When the last session is disposed and attended mode is off, the attendant is
 * cleared. So a verified attendant lasts only while sessions are open or attended mode is on.
 */
using System;
using System.Reactive.Subjects;
using log4net;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class LocalAttendantSessionManager
		: BaseAttendantSessionManager
	{
		public LocalAttendantSessionManager(IScoStateService scoStateService, CashRegister.LorleRelRegisterService cashRegisterService) 
			: base(cashRegisterService)
		{
			this.scoStateService = scoStateService;

			// Set in the constructor because these get-only overrides have no setter.
			AllowSessionOnLockedWorkstation = true;
			AllowConcurrentSessions = false;
		}

		public static string OriginId => "LocalRequest";

		public override string RequestOriginIdAllowed => OriginId;

		public override bool AllowSessionOnLockedWorkstation { get; }

		public override bool AllowConcurrentSessions { get; }

		public override AttendantInformation AttendantInformation
		{
			get
			{
				return attendantInformation;
			}
			set
			{
				attendantInformation = value;
				// Subscribers see every assignment, including null and repeats of the same value.
				attendantObservable.OnNext(value);

				logger.Info("AttendantInformation: Set to [" + (AttendantInformation?.Username ?? "NULL") + "]");
			}
		}

		public override IDisposable Subscribe(IObserver<AttendantInformation> observer)
		{
			return attendantObservable.Subscribe(observer);
		}

		protected override void OnSessionDispose()
		{
			// Decrements under the shared lock. A count of zero or below is treated as no open
			// sessions.
			lock (syncSessionCounter) { SessionCounter--; }
			IAttendedModeDescriptor dummy;
			// While attended mode is on, the attendant stays set even with no open sessions.
			if (SessionCounter <= 0 && !scoStateService.IsAttendedModeEnabled(out dummy))
			{
				AttendantInformation = null;
			}
			logger.Debug($"Dropped attendant session: Total = {SessionCounter} AttendantInformation = {AttendantInformation?.Username}");
		}

		private readonly IScoStateService scoStateService;
		private readonly BehaviorSubject<AttendantInformation> attendantObservable = new BehaviorSubject<AttendantInformation>(null);
		private readonly ILog logger = LogManager.GetLogger(typeof(AttendantService));

		private AttendantInformation attendantInformation;
	}
}
