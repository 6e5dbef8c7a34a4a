/*
 * Detects customer inactivity and raises a machine-idle alert and a prolonged-inactivity event.
 * Two periodic timers restart on every mouse press in any window. When a timer fires, its callback
 * acts only while detection is active. A combined SCO state and cash register stream turns
 * detection on for an idle receipt, or for a payment with no pending operation. With the
 * configuration disabled, no timers or handlers are set up and detection stays inactive.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using static SelfCheckout.Engine.Services.Interfaces.ScoStateType;
using Timer = System.Threading.Timer;

namespace SelfCheckout.Engine.Utils
{
	public class IdlenessDetector
	{
		/// <summary>
		/// Non-null while the idle alert raised here is showing; activity revokes the alert and
		/// clears the field, which allows the next alert.
		/// </summary>
		private IAlertRevoker currentAlertRevoker;
		private readonly ILog logger = LogManager.GetLogger(typeof(IdlenessDetector));
		private readonly object syncRoot = new object();

		private readonly IEventAggregator eventAggregator;
		private readonly IAttendantService attendantService;
		private readonly LorleRelRegisterService cashRegisterService;
		private readonly IAlertService alertService;
		private readonly MainViewModel mainViewModel;
		private readonly IdlenessDetectorConfiguration configuration;
		private readonly Timer inactivityTimer;
		private readonly Timer prolongedTimer;
		
		public IdlenessDetector(
			IEventAggregator eventAggregator, 
			IAttendantService attendantService,
			LorleRelRegisterService cashRegisterService,
			IScoStateService scoStateService, 
			IAlertService alertService,
			MainViewModel mainViewModel)
		{
			this.eventAggregator = eventAggregator;
			this.attendantService = attendantService;
			this.cashRegisterService = cashRegisterService;
			this.alertService = alertService;
			this.mainViewModel = mainViewModel;
			
			configuration = Singleton<ApplicationConfiguration>.Instance.IdlenessDetector;

			if (!configuration.Enabled)
				return;

			// Each timer is created only for a positive time; ChangeTimer skips a timer left null.
			if (configuration.IdleTimeMilis > 0)
			{
				inactivityTimer = CreateTimer(InactivityCallback, configuration.IdleTimeMilis);
			}

			if (configuration.DetectProlongedInactivity && configuration.ProlongedTimeMilis > 0)
			{
				prolongedTimer = CreateTimer(ProlongedCallback, configuration.ProlongedTimeMilis);
			}

			// The final true also receives presses already marked handled, so every mouse press in
			// any window counts as activity.
			EventManager.RegisterClassHandler(
				typeof(Window),
				UIElement.MouseDownEvent,
				new MouseButtonEventHandler((_, __) => NotifyAboutActivity()),
				true);
			
			scoStateService.AsObservable()
				.CombineLatest(
					cashRegisterService.AsObservable(),
					(state, service) => CanResumeIdlenessDetection(state.StageProcessingRegistrator.ProcessingState, service))
				.DistinctUntilChanged()
				.Subscribe(
					requestedResume =>
					{
						if (requestedResume && !IsActive)
						{
							Resume();
						}
						else if (!requestedResume && IsActive)
						{
							Pause();
						}
					});
		}

		public bool IsActive
    	{
	    	get;
	    	private set;
	    }

	    public void NotifyAboutActivity()
		{
			lock (syncRoot)
			{
				// Due time equals period, so for an idle time of 30000 the first callback comes 30
				// seconds after the last press and then every 30 seconds.
				ChangeTimer(configuration.IdleTimeMilis, configuration.ProlongedTimeMilis);

				currentAlertRevoker?.Revoke();
				currentAlertRevoker = null;
			}
		}

		private bool CanResumeIdlenessDetection([NotNull]IScoState scoState, [NotNull]LorleRelRegisterService service)
	    {
		    if (scoState.Type == ReceiptIdle)
			    return true;

		    return scoState.Type == ReceiptPayment && !service.IsAnyPendingOperation;
		}
	    
		private void Pause()
		{
			// Pausing leaves the timers running; their callbacks check IsActive instead.
			lock (syncRoot)
			{
				IsActive = false;
			}
		}

		private void Resume()
		{
			lock (syncRoot)
			{
				// The nested lock in NotifyAboutActivity is taken by the same thread, which
				// Monitor allows.
				IsActive = true;
				NotifyAboutActivity();
			}
		}

		private void ChangeTimer(int inactivityTime, int prolongedTime)
		{
			inactivityTimer?.Change(inactivityTime, inactivityTime);
			prolongedTimer?.Change(prolongedTime, prolongedTime);
		}

		private Timer CreateTimer(TimerCallback callback, int intervalInMillis)
		{
			return new Timer(callback, null, intervalInMillis, intervalInMillis);
		}

		private void InactivityCallback(object state)
		{
			Callback("Idleness detected", () =>
			{
				lock (syncRoot)
				{
					// The alert is raised once per idle spell: later ticks see the stored revoker
					// and do nothing until activity clears it.
					if (currentAlertRevoker == null)
					{
						currentAlertRevoker =
							alertService.Invoke(
								new Interfaces.Alerts.Entities.Alert(
									"MachineIdle",
									MultiLangStringFactory.Create("Alert.MachineIdle.DisplayMessage"),
									DateTime.Now));
					}
				}
			});
		}

		private void ProlongedCallback(object state)
		{
			Callback("Prolonged idleness detected", () =>
			{
				// Unlike the idle alert, this event is published on every tick of the prolonged
				// timer while detection stays active.
				eventAggregator.BeginPublishOnUIThread(new ProlongedInactivityEvent());
			});
		}

		private void Callback(string log, Action action)
		{
			// Ticks are ignored while a task is executing or a local attendant is verified.
			if (mainViewModel.TaskCount.IsExecuting ||
				attendantService.IsAttendantVerified(LocalAttendantSessionManager.OriginId))
			{
				return;
			}

			if (!IsActive)
			{
				// While detection is inactive, a tick only reloads the interface language, and
				// only when no receipt with positions is in progress.
				if (!cashRegisterService.IsCurrentReceiptStarted() ||
					cashRegisterService.Receipt == null ||
					cashRegisterService.Receipt.Positions.Count == 0)
				{
					TranslationSource.Instance.LoadInterfaceLanguage();
				}

				return;
			}

			logger.Debug(log);
			action.Invoke();
		}
	}
}
