namespace SelfCheckout.GarvoTix
{
    using Autofac;

    using Core.Configuration;
    using Core.Plugins;

    using SelfCheckout.Devices.Interfaces.Beams;
    using SelfCheckout.Engine.Interfaces;
    using SelfCheckout.GarvoTix.Configurations;
    using SelfCheckout.GarvoTix.Devices.LightPole;

    /// <summary>
    /// Pelvitia weighing controller plugin.
    /// </summary>
    public class PelvitiaWeighingControllerScoPlugin : IScoPlugin
    {
        /// <summary>
        /// Called when the plugin is created.
        /// </summary>
        /// <param name="config">The configuration node.</param>
        public void OnCreate(Node config)
        {
            Autoconf.Assemble(GarvoTixConfiguration.Instance, config);
        }

        /// <summary>
        /// Registers the plugin dependencies.
        /// </summary>
        /// <param name="containerBuilder">Container builder.</param>
        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            if (GarvoTixConfiguration.Instance.SCOaaD.LightPole.Enabled)
            {
                containerBuilder.Register(c => new BeamPelvitiaRestDevice(GarvoTixConfiguration.Instance.SCOaaD.LightPole))
                                .As<IBeam>();
            }

            if (GarvoTixConfiguration.Instance.SCOaaD.SecurityScale.Enabled)
            {
                containerBuilder.RegisterModule<PelvitiaSecurityScaleModule>();
            }
        }

        /// <summary>
        /// Called when the plugin is started.
        /// </summary>
        /// <param name="componentContext">Component context.</param>
        public void OnStart(IComponentContext componentContext)
        {
        }
    }
}
