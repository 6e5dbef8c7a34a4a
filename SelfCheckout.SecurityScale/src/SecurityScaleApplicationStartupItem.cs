/*
 * Registers the security-scale startup work that runs after the main window opens. It posts a
 * localized status message, resolves the scale service from the container and gives it a composite
 * acceptor for unmanned weighings of unknown weight. The composite always holds a positive-weight
 * filter and a multi-item rejector, plus one algorithm picked by type name from configuration. If
 * that algorithm cannot be found or built, the error is logged and an auto-rejector is added in
 * its place, so startup carries on.
 */
namespace SelfCheckout.SecurityScale
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Autofac;

    using Caliburn.Micro;

    using Contracts;

    using SelfCheckout.Base.Interfaces;

    using log4net;

    using SelfCheckout.Engine.Localization;
    using SelfCheckout.SecurityScale.Contracts.Entities;

    using Services;

    internal class SecurityScaleApplicationStartupItem : IApplicationStartupItem
    {
        private readonly IComponentContext componentContext;
        private readonly ILog logger = LogManager.GetLogger(typeof(SecurityScaleApplicationStartupItem));

        /// <summary>
        /// Subscribing to the event aggregator registers this instance for whatever handler
        /// interfaces it implements. The container is kept so that services and the configured
        /// acceptor type can be resolved later, at window time.
        /// </summary>
        public SecurityScaleApplicationStartupItem(IComponentContext componentContext, IEventAggregator eventAggregator)
        {
            this.componentContext = componentContext;
            eventAggregator.Subscribe(this);
        }

        public void BeforeMainWindow(ApplicationStartupContext context)
        {
        }

        /// <summary>
        /// The status message goes out before the service is resolved, so the startup screen shows
        /// it while the acceptor is being built.
        /// </summary>
        public void AfterMainWindow(ApplicationStartupContext context)
        {
            context.StatusNotifier.Put(new ApplicationStartupMessage { Message = TranslationSource.Instance["SecurityScale.Initialization"] });

            ISecurityScaleService service = componentContext.Resolve<ISecurityScaleService>();
            service.SetUnknownWeightUnmannedAcceptor(CreateUnknownWeightUnmannedAcceptor());
        }

        /// <summary>
        /// Conditions are added in order: positive weight, the temporary multi-item rejection, then
        /// the configured or fallback algorithm. The class name suggests all of them must pass; the
        /// composite's code is not in view.
        /// </summary>
        private IUnknownWeighingUnmannedAcceptor CreateUnknownWeightUnmannedAcceptor()
        {
            AllConditionsFulfilledCompositeWeighingAcceptor compositeUnknownWeightUnmannedAcceptor = new AllConditionsFulfilledCompositeWeighingAcceptor();
            compositeUnknownWeightUnmannedAcceptor.Add(new PositiveWeighingOnlyAcceptor());
            compositeUnknownWeightUnmannedAcceptor.Add(new MultipleItemTemporaryWeighingRejector());

            var algorithmId = Configurations.SecurityScaleConfiguration.Instance.Behaviors.CheckItem.UnknownWeightUnmannedAcceptor;
            try
            {
                // Matches on the simple type name in the calling method's assembly. Single throws
                // if no type or more than one type has that name; Resolve throws if the type is
                // not registered; the cast throws if the type is not an acceptor. The catch below
                // handles all three cases.
                var type = Assembly.GetCallingAssembly().GetTypes().Single(t => t.Name == algorithmId);
                var unknownWeightUnmannedAcceptor = (IUnknownWeighingUnmannedAcceptor)componentContext.Resolve(type);
                compositeUnknownWeightUnmannedAcceptor.Add(unknownWeightUnmannedAcceptor);
            }
            catch (Exception exception)
            {
                // The full exception is passed as the reason, so the log keeps its type and stack
                // trace.
                logger.ErrorFormat("Could not create UnknownWeightUnmannedAcceptor <{0}>. Default one will be used. Reason: {1}", algorithmId, exception);

                var autoRejector = componentContext.Resolve<UnknownWeightAutoRejector>();
                compositeUnknownWeightUnmannedAcceptor.Add(autoRejector);
            }

            return compositeUnknownWeightUnmannedAcceptor;
        }
    }
}
