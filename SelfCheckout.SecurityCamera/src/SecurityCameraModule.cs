/*
 * Registers the camera feature's services in Autofac: both detection-service factories, the shared
 * aggregator and beam service, and a beam-state discriminator factory. Each behavior handler is
 * registered only when its configuration flag is on. The configuration singleton is read once
 * during Load, so it must already be filled in before this module loads. Later changes to the
 * Enabled flags do not alter what was registered.
 */
using System;
using Autofac;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.AttendantNotification.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.SecurityCamera.BeamDiscriminators;
using SelfCheckout.SecurityCamera.Configurations;
using SelfCheckout.SecurityCamera.Interactions;
using SelfCheckout.SecurityCamera.Interfaces;

namespace SelfCheckout.SecurityCamera
{
	internal class SecurityCameraModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			var configuration = SecurityCameraConfiguration.Instance;

			builder.RegisterType<CustomerDetectionServiceFactory>().As<ICustomerDetectionServiceFactory>();
			// Both factories are registered under the same interface. Resolving
			// IList<ICustomerDetectionServiceFactory> therefore yields both, and the installer
			// chooses between them by ServiceId.
			builder.RegisterType<HidCameraListenerFactory>().As<ICustomerDetectionServiceFactory>();
			builder.RegisterType<SecurityCameraServiceAggregator>().As<ISecurityCameraServiceAggregator>().SingleInstance();
			builder.RegisterType<SecurityCameraBeamService>().As<ISecurityCameraBeamService>().SingleInstance();
			builder.RegisterType<CustomerOutOfSightStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();

			if (configuration.Behaviors.CustomerOutOfSightWhilePayment.Enabled)
			{
				// A lambda registration lets the handler receive its own configuration section
				// alongside the resolved services. SingleInstance makes the concrete-type
				// registration and the IObservable<SecurityCameraBeamEvent> registration return
				// the same object.
				builder
					.Register(
						c => new CustomerOutOfSightWhilePaymentHandler(
							configuration.Behaviors.CustomerOutOfSightWhilePayment,
							c.Resolve<IScoStateService>(),
							c.Resolve<ISecurityCameraServiceAggregator>(),
							c.Resolve<ICustomerAuditoryInformation>(),
							c.Resolve<IAlertService>())
					)
					.As<CustomerOutOfSightWhilePaymentHandler>()
					.As<IObservable<Events.SecurityCameraBeamEvent>>()
					.SingleInstance();
			}

			if (configuration.Behaviors.CustomerOutOfSightWhileReceiptNotEmpty.Enabled)
			{
				// Built like the handler above, but it also needs LorleRelRegisterService, which
				// is resolved by its concrete type.
				builder
					.Register(
						c => new CustomerOutOfSightWhileReceiptNotEmptyHandler(
							configuration.Behaviors.CustomerOutOfSightWhileReceiptNotEmpty,
							c.Resolve<IScoStateService>(),
							c.Resolve<LorleRelRegisterService>(),
							c.Resolve<ISecurityCameraServiceAggregator>(),
							c.Resolve<ICustomerAuditoryInformation>(),
							c.Resolve<IAlertService>())
					)
					.As<CustomerOutOfSightWhileReceiptNotEmptyHandler>()
					.As<IObservable<Events.SecurityCameraBeamEvent>>()
					.SingleInstance();
			}


			if (configuration.Behaviors.AutoOpenTransactionBehavior.Enabled)
			{
				builder.Register(c => new CustomerInSightAutoOpenTransactionHandler(
						configuration.Behaviors.AutoOpenTransactionBehavior,
						c.Resolve<IScoStateService>(),
						c.Resolve<ISecurityCameraServiceAggregator>()))
					.As<CustomerInSightAutoOpenTransactionHandler>()
					.As<IObservable<Events.SecurityCameraBeamEvent>>()
					.SingleInstance();
			}
		}
	}
}
