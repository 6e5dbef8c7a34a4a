/*
 * Registers the attendant services with Autofac, each as one shared instance per container.
 * AssistedModeService is built by a lambda because its configuration comes from the application
 * configuration singleton, not from the container, while the state service is resolved normally.
 */
using Autofac;
using Core.Types;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AttendantModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<DefaultAttendantActivityLoggingService>()
				.As<IAttendantActivityLoggingService>()
				.SingleInstance();

			builder.RegisterType<AttendantService>()
				.As<IAttendantService>()
				.SingleInstance();

			builder.RegisterType<LocalAttendantSessionManager>()
				.As<IAttendantSessionManager>()
				.SingleInstance();

			// The AssistedMode object read at first resolution is kept by the singleton for the
			// container's lifetime.
			builder.Register<AssistedModeService>(c => new AssistedModeService(
					Singleton<ApplicationConfiguration>.Instance.AssistedMode,
					c.Resolve<IScoStateService>()))
				.As<IAssistedModeService>()
				.SingleInstance();

			builder.RegisterType<AttendantVerificationService>()
				.As<IAttendantVerificationService>()
				.SingleInstance();

			builder.RegisterType<LoginPasswordAuthViewModelProviderFactory>()
				.As<IAttendantCredentialsProviderFactory>()
				.SingleInstance();
		}
	}
}
