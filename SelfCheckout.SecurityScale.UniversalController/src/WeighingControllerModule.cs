/*
 * Registers the weighing controller's services with Autofac, each as a single instance, with
 * constructor arguments taken from the shared UniversalWeighingControllerConfiguration.
 */
using Autofac;
using CashRegister.Base.Interfaces;
using CashRegister.Engine.Devices;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.SecurityScale.UniversalController;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Services;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using IWeighingController = SelfCheckout.SecurityScale.Interfaces.Controllers.IWeighingController;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.CashRegister;

namespace SelfCheckout.SecurityScale.UniversalController
{
    public class WeighingControllerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => new WeightManagementRestService(UniversalWeighingControllerConfiguration.Instance.WeightManagement))
                .As<IWeightManagementRestService>()
                .SingleInstance();
            builder.RegisterType<WeightManagementService>()
                .As<IWeightManagementService>()
                .SingleInstance();
            // The device is looked up by the key SecurityScale and cast to ISecurityScale. Because
            // ScaleMonitor starts its polling thread when constructed, polling begins at the first
            // resolution, and the single-instance registration keeps it to one poller.
            builder.Register(c => new ScaleMonitor(UniversalWeighingControllerConfiguration.Instance.ScaleMonitor, (ISecurityScale)global::CashRegister.Engine.Devices.Devices.Instance["SecurityScale"]))
                .SingleInstance();
            builder.RegisterType<WeighingController>()
                .As<IWeighingController>()
                .SingleInstance();
            // The factory receives the same ScaleMonitor instance as WeighingController, so the
            // states and the controller see one stream of scale events.
            builder.Register(c => new SecurityScaleStateFactory(UniversalWeighingControllerConfiguration.Instance.Behaviors, c.Resolve<Caliburn.Micro.IEventAggregator>(),
                   c.Resolve<LorleRelRegisterService>(), c.Resolve<IPaymentService>(), c.Resolve<IWeightManagementService>(), c.Resolve<ScaleMonitor>()))
                .SingleInstance()
                .As<ISecurityScaleStateFactory>();
        }
    }
}
