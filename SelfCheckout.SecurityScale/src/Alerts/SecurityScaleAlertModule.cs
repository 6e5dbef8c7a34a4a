/*
 * Autofac module that registers the three alert revoker factories as singletons under
 * IAlertRevokerFactory. Resolving the collection of that service yields all three, each built once
 * with its constructor dependencies supplied by the container.
 */
namespace SelfCheckout.SecurityScale.Alerts
{
    using Autofac;
    using Engine.Interfaces.Alerts;

    class SecurityScaleAlertModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<CustomerOwnBagTooHeavyAlertRevokerFactory>()
                .As<IAlertRevokerFactory>()
                .SingleInstance();
            builder.RegisterType<SecurityWeightMismatchAlertRevokerFactory>()
                .As<IAlertRevokerFactory>()
                .SingleInstance();
            builder.RegisterType<SecurityWeightUnexpectedChangeAlertRevokerFactory>()
                .As<IAlertRevokerFactory>()
                .SingleInstance();
        }
    }
}
