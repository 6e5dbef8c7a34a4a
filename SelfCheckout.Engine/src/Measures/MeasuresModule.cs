/*
 * Registers the collector with Autofac as auto-activated, so it is built when the container starts
 * and registers its handler without anyone resolving it.
 */
using Autofac;

namespace SelfCheckout.Engine.Measures
{
    public class MeasuresModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PerformanceIndicatorCollector>().AutoActivate();
        }
    }
}
