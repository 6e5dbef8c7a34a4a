/*
 * Autofac module that registers the Pelvitia implementations of weight persistence, weighing
 * control and weight management behind their interfaces.
 */
namespace SelfCheckout.SecurityScale.Pelvitia
{
    using Autofac;
    using SecurityScale.Interfaces;
    using SecurityScale.Interfaces.Controllers;

    internal class PelvitiaSecurityScaleModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance makes every resolution share one object, so, for example, the
            // weighing controller's state machine position is shared by all callers.
            builder.RegisterType<ImmediateWeightPersistingStrategy>().SingleInstance().As<IWeightPersistingStrategy>();
            builder.RegisterType<PelvitiaWeighingController>().SingleInstance().As<IWeighingController>();
            builder.RegisterType<PelvitiaWeightManagementService>().SingleInstance().As<IWeightManagementService>();
        }
    }
}
