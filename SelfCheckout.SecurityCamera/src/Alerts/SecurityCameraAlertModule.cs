/*
 * Registers the out-of-sight revoker factory with Autofac as an IAlertRevokerFactory;
 * SingleInstance makes every resolve return the same factory object.
 */
using Autofac;
using SelfCheckout.Engine.Interfaces.Alerts;

namespace SelfCheckout.SecurityCamera.Alerts
{
    internal class SecurityCameraAlertModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<CustomerOutOfSightAlertRevokerFactory>()
                .As<IAlertRevokerFactory>()
                .SingleInstance();
        }
    }
}
