/*
 * Registers the idleness detector and abandoned receipt canceller as singletons created once the
 * container is built, and the customer scale monitor as a lazily created singleton behind its
 * interface.
 */
using Autofac;
using SelfCheckout.Devices.Interfaces;

namespace SelfCheckout.Engine.Utils
{
	public class UtilsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<IdlenessDetector>()
				.AsSelf()
				.SingleInstance()
				.AutoActivate();

			builder.RegisterType<AbandonedReceiptCanceller>()
				.AsSelf()
				.SingleInstance()
				.AutoActivate();

			builder.RegisterType<CustomerScaleMonitor>()
				.As<ICustomerScaleMonitor>()
				.SingleInstance();
		}
	}
}
