/*
 * Contract for raising alerts, listing the active ones and pushing AlertChange notifications to
 * subscribed observers.
 */
using System;
using System.Collections.Generic;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;

namespace SelfCheckout.Engine.Interfaces.Alerts
{
	public interface IAlertService : IObservable<AlertChange>
	{
		IEnumerable<Alert> ActiveAlerts { get; }

		IAlertRevoker Invoke(Alert alert);
	}
}
