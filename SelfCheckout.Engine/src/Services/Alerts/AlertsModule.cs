/*
 * Registers the alert service and the revokers of the engine's alerts.
 */
using System;
using Autofac;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.AttendantServices;

namespace SelfCheckout.Engine.Services.Alerts
{
	/// <summary>
	/// Gathers the alert service and one revoker factory per alert kind for the container.
	/// </summary>
	public class AlertsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// One shared instance serves both interfaces, so code that invokes alerts and code
			// that subscribes to changes see the same active alerts.
			builder.RegisterType<AlertService>().As<IAlertService>().As<IObservable<AlertChange>>().SingleInstance();

			// Every factory is registered under the same interface and reaches AlertService as one
			// sequence; there the first factory whose AlertId equals the alert's type wins, and
			// the first one with an empty AlertId is the fallback.
			builder.RegisterType<AgeConfirmationRequiredAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<VisualConfirmationRequiredAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<VisualVerificationRequiredAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<AgeVerificationRequiredAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<AssistanceRequestedAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<MessageAwaitingAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<PaperEndingAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
			builder.RegisterType<StandardAlertRevokerFactory>().As<IAlertRevokerFactory>().SingleInstance();
		}
	}
}
