/*
 * Keeps the active alerts, one of each type. Invoking an alert puts it in place of the active one of
 * its type (whose revoker then finds nothing to remove), tells observers (AlertInvoked) and the event
 * log, and hands it to the revoker of its type (the revoker factory with the alert's id, else the
 * standard one with an empty id); a revoker that sees its condition gone disposes of the alert,
 * which removes it and tells observers (AlertRevoked).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Services.Alerts
{
	public class AlertService : IAlertService, IRevokedAlertDisposer
	{
		private readonly Lazy<IEnumerable<IAlertRevokerFactory>> revokerFactories;
		private readonly List<Alert> activeAlerts = new List<Alert>();
		private readonly Subject<AlertChange> changes = new Subject<AlertChange>();
		private readonly object syncRoot = new object();

		public AlertService(Lazy<IEnumerable<IAlertRevokerFactory>> revokerFactories)
		{
			this.revokerFactories = revokerFactories;
		}

		public IEnumerable<Alert> ActiveAlerts
		{
			get
			{
				lock (syncRoot)
				{
					return activeAlerts.ToList();
				}
			}
		}

		public IAlertRevoker Invoke(Alert alert)
		{
			AlertChange change;
			lock (syncRoot)
			{
				activeAlerts.RemoveAll(a => a.Type == alert.Type);
				activeAlerts.Add(alert);
				change = new AlertInvoked(alert, activeAlerts.ToList());
			}
			Publish(change);

			var factory = revokerFactories.Value.FirstOrDefault(f => f.AlertId == alert.Type)
				?? revokerFactories.Value.FirstOrDefault(f => string.IsNullOrEmpty(f.AlertId));
			return factory?.Create(alert, this);
		}

		public void Dispose(Alert alert)
		{
			AlertChange change;
			lock (syncRoot)
			{
				if (!activeAlerts.Remove(alert))
				{
					return;
				}
				change = new AlertRevoked(alert, activeAlerts.ToList());
			}
			Publish(change);
		}

		public IDisposable Subscribe(IObserver<AlertChange> observer)
		{
			return changes.Subscribe(observer);
		}

		private void Publish(AlertChange change)
		{
			SelfCheckoutEventsHandler.HandleEvent(change);
			changes.OnNext(change);
		}
	}
}
