namespace SelfCheckout.GarvoTix
{
    using System;
    using System.Linq;
    using System.Reflection;
    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.CashRegister;
    using SelfCheckout.Engine.AttendantNotification.Interfaces;
    using SelfCheckout.GarvoTix.BeamDiscriminators;
    using SelfCheckout.GarvoTix.Configurations;
    using SelfCheckout.GarvoTix.Devices.SecurityScale;
    using SelfCheckout.GarvoTix.Services;
    using SelfCheckout.SecurityScale.Interfaces.Controllers;
    using SelfCheckout.SecurityScale.Interfaces;

    using Autofac;

    using Caliburn.Micro;

    using log4net;

    using ILog = log4net.ILog;
    using LogManager = log4net.LogManager;
    using Module = Autofac.Module;

    /// <summary>
    /// Pelvitia security scale module class.
    /// </summary>
    internal class PelvitiaSecurityScaleModule : Module
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof(PelvitiaSecurityScaleModule));

        /// <summary>
        /// Loads the required dependencies.
        /// </summary>
        /// <param name="builder">Container builder.</param>
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => new SecurityScalePelvitiaRestDevice(GarvoTixConfiguration.Instance.SCOaaD.SecurityScale))
                   .As<ISecurityScaleDevice>();

            // register startup item - this is initialized in order to listener for the security scale events
            builder.RegisterType<SecurityScaleApplicationStartupItem>().As<IApplicationStartupItem>();

            builder.RegisterType<SecurityScaleCheckItemIdleStateDiscriminatorFactory>().As<IBeamStateDiscriminatorFactory>();

            builder.RegisterType<ImmediateWeightPersistingStrategy>().SingleInstance().As<IWeightPersistingStrategy>();

            builder.RegisterType<PelvitiaWeighingController>().SingleInstance().As<IWeighingController>();

            builder.RegisterType<PelvitiaWeightManagementService>().SingleInstance().As<IWeightManagementService>();

            builder.Register(c => new SecurityScaleStateFactory(c.Resolve<ISecurityScaleDevice>(), 
                                                                          c.Resolve<IEventAggregator>(), 
                                                                          c.Resolve<LorleRelRegisterService>(), 
                                                                          c.Resolve<IWeightManagementService>(), 
                                                                          this.CreateUnmannedAcceptor(c))).SingleInstance().As<ISecurityScaleStateFactory>();

            // register weighing acceptors
            builder.RegisterType<UnknownWeightAutoRejector>().AsSelf().As<IUnknownWeighingUnmannedAcceptor>().InstancePerDependency();
            builder.RegisterType<UnknownWeightAutoAcceptor>().AsSelf().As<IUnknownWeighingUnmannedAcceptor>().InstancePerDependency();
            builder.Register(c => new UnknownWeightItemHistoryAwareAutoAcceptor(GarvoTixConfiguration.Instance.Behaviors.CheckItem
                                                                                    .UnknownWeightItemHistoryAwareAutoAcceptor))
                .AsSelf().As<IUnknownWeighingUnmannedAcceptor>().InstancePerDependency();
        }

        /// <summary>
        /// Creates the unknown weighing unmanned acceptor.
        /// </summary>
        /// <param name="componentContext">The resolved lifetime scope before registration of any custom
        /// registrations that contain all services so far.</param>
        /// <returns>The unknown weighing unmanned acceptor.</returns>
        private IUnknownWeighingUnmannedAcceptor CreateUnmannedAcceptor(IComponentContext componentContext)
        {
            AllConditionsFulfilledCompositeWeighingAcceptor compositeAcceptor =
                new AllConditionsFulfilledCompositeWeighingAcceptor();

            // we don't want to automatically accept negative quantites
            compositeAcceptor.Add(new PositiveWeighingOnlyAcceptor());

            // conditionally perform this procedure if there is multiple receipt lines on the screen
            compositeAcceptor.Add(new MultipleItemTemporaryWeighingRejector(Helpers.ToleranceVerifier.CanAcceptUnknownWeighing));

            // attempt to get item by name configured in settings
            string algorithmId = GarvoTixConfiguration.Instance.Behaviors.CheckItem
                .UnknownWeightUnmannedAcceptor;
            try
            {
                Type algorithmType = Assembly.GetCallingAssembly().GetTypes().Single(t => t.Name == algorithmId);
                IUnknownWeighingUnmannedAcceptor algorithm = (IUnknownWeighingUnmannedAcceptor)componentContext.Resolve(algorithmType);

                // add the selected unmanned acceptor last
                compositeAcceptor.Add(algorithm);
            }
            catch (Exception e)
            {
                // use fallback
                this.logger.ErrorFormat("Could not create UnknownWeightUnmannedAcceptor <{0}>. Default one will be used. Reason: {1}", algorithmId, e);
                UnknownWeightAutoRejector algorithm = new UnknownWeightAutoRejector();
                compositeAcceptor.Add(algorithm);
            }

            return compositeAcceptor;
        }
    }
}
