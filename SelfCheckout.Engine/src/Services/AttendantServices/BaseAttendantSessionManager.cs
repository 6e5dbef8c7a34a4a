/*
 * Base for managers that hold one current attendant and count the sessions handed out for it.
 * CreateSession increments the counter and gives each session a callback to OnSessionDispose,
 * where derived classes decrement it and decide whether to drop the attendant. Subclasses supply
 * the origin id, the policy flags, the attendant storage and the change notifications.
 */
using System;
using log4net;
using Core.Multithreading;
using System.Reactive.Subjects;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.AttendantServices.Entities;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public abstract class BaseAttendantSessionManager
		: IAttendantSessionManager, IObservable<AttendantInformation>
	{
		protected readonly ILog Logger = LogManager.GetLogger(typeof(BaseAttendantSessionManager));
		
		protected BaseAttendantSessionManager(CashRegister.LorleRelRegisterService cashRegisterService
			)
		{
			this.cashRegisterService = cashRegisterService;
		}

		public abstract string RequestOriginIdAllowed { get; }

		public abstract bool AllowSessionOnLockedWorkstation { get; }

		public abstract bool AllowConcurrentSessions { get; }

		public abstract AttendantInformation AttendantInformation { get; set; }

		protected abstract void OnSessionDispose();

		/// <summary>
		/// All access takes syncSessionCounter. Monitor locks are reentrant, so derived classes may
		/// also hold this lock around SessionCounter.
		/// </summary>
		protected int SessionCounter
		{
			get { lock (syncSessionCounter) { return sessionCounter; }}
			set { lock(syncSessionCounter) {sessionCounter = value;}}
		}

		public abstract IDisposable Subscribe(IObserver<AttendantInformation> observer);
		

		public IAttendantSession CreateSession()
		{
			lock (syncSessionCounter) { sessionCounter++; }
			// AttendantInformation must be set before calling, because its Username is read here;
			// the counter is incremented first.
			Logger.Debug($"Created attendant session: Total = {SessionCounter} AttendantInformation = {AttendantInformation.Username}");
			// The session gets the attendant object current at creation, plus a callback into the
			// derived class's OnSessionDispose.
			return new AttendantSession(AttendantInformation, cashRegisterService, () => OnSessionDispose());
		}
		
		protected readonly object syncSessionCounter = new object();
		private int sessionCounter = 0;
		private readonly CashRegister.LorleRelRegisterService cashRegisterService;
	}
}
