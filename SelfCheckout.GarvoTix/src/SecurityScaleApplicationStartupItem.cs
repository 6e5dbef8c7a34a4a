namespace SelfCheckout.GarvoTix
{
    using Autofac;

    using Caliburn.Micro;

    using SelfCheckout.Base.Interfaces;
    using SelfCheckout.Engine.Localization;
    using SelfCheckout.SecurityScale.Interfaces;

    /// <summary>
    /// Startup item that initializes the security scale service.
    /// </summary>
    internal class SecurityScaleApplicationStartupItem : IApplicationStartupItem
    {
        /// <summary>
        /// The component context.
        /// </summary>
        private readonly IComponentContext componentContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityScaleApplicationStartupItem"/> class.
        /// </summary>
        /// <param name="componentContext">Component context.</param>
        /// <param name="eventAggregator">Event aggregator.</param>
        public SecurityScaleApplicationStartupItem(IComponentContext componentContext, IEventAggregator eventAggregator)
        {
            this.componentContext = componentContext;
            eventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Called before the main window is shown.
        /// </summary>
        /// <param name="context">Startup context.</param>
        public void BeforeMainWindow(ApplicationStartupContext context)
        {
        }

        /// <summary>
        /// Called after the main window is shown.
        /// </summary>
        /// <param name="context">Startup context.</param>
        public void AfterMainWindow(ApplicationStartupContext context)
        {
            context.StatusNotifier.Put(new ApplicationStartupMessage { Message = TranslationSource.Instance["SecurityScale.Initialization"] });
            this.componentContext.Resolve<ISecurityScaleService>();
        }
    }
}
