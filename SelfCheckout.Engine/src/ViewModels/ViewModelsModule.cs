/*
 * Autofac module that registers the view models, their helpers, and the input screen factories.
 * Most view models are built anew on every resolve. The input screen factories are shared
 * singletons registered under one interface, so a consumer that resolves
 * IEnumerable<IInputScreenFactory> receives all of them. The product tree host is built by hand so
 * that it always gets a tree, even when none is configured.
 */
using System;
using System.Linq;
using System.Windows;
using Autofac;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ProductTrees.Entities;
using SelfCheckout.Engine.ProductTrees.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Base.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class ViewModelsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // These two view models are exposed under whatever service types
            // Registrations.GetViewModelRegistrations returns for each class, and each resolve
            // creates a new instance.
            builder.RegisterType<ReceiptViewModel>().As(Registrations.GetViewModelRegistrations(typeof(ReceiptViewModel))).InstancePerDependency();
            builder.RegisterType<AttendantPanelViewModel>().As(Registrations.GetViewModelRegistrations(typeof(AttendantPanelViewModel))).InstancePerDependency();
            
            // No lifetime is given for these helpers, so Autofac's default applies and each
            // dependency gets its own instance.
            builder.RegisterType<CloseTimer>().As<ICloseTimer>();
			builder.RegisterType<LoyaltyCardHelper>().As<ILoyaltyCardHelper>();
            builder.RegisterType<TaskExecutor>().As<ITaskExecutor>();
            builder.RegisterType<DefaultResourceProvider>().As<IResourceProvider>();

            // Both panel plugins can be resolved as their concrete types or together as
            // IAttendantPanelPluginViewModel, for example as an enumerable of plugins.
            builder.RegisterType<AttendantReceiptPanelViewModel>().AsSelf().As<IAttendantPanelPluginViewModel>().InstancePerDependency();
            builder.RegisterType<AttendantWorkstationPanelViewModel>().AsSelf().As<IAttendantPanelPluginViewModel>().InstancePerDependency();
            builder.RegisterType<PaymentSelectionProvider>().AsSelf().As<ISelectionProvider>().InstancePerDependency();
            // Open generic registration: each closed SelectionViewModel<T> is built on demand as a
            // new instance.
            builder.RegisterGeneric(typeof(SelectionViewModel<>)).InstancePerDependency();

            // Builds the search view model from the parameters passed at resolve time. When the
            // host resolves Func<IProductTreeItem, ProductTreeSearchViewModel>, the item given to
            // that delegate arrives here as a parameter.
            builder.Register((c, p) => new ProductTreeSearchViewModel(p.ToList().TypedAs<IProductTreeItem>(), c.Resolve<IProductTreeSearchHandler>(), c.Resolve<IProductTreeItemHandler>())).InstancePerDependency();
            builder.Register(c =>
            {
                // Falls back to an empty, visible product group when no default tree exists, so
                // the host never receives a null tree.
                var productTree = c.Resolve<IProductTreeRepository>().GetDefaultProductTree() ?? new ProductGroup(null, string.Empty, string.Empty, null, Visibility.Visible);

                // The host gets factory delegates instead of finished child view models, so it can
                // create tree, suggestion and search screens for any item and handler at run time.
                return new ProductTreeHostViewModel(
                    c.Resolve<Func<IProductTreeItem, IProductTreeItemHandler, ProductTreeViewModel>>(),
                    c.Resolve<Func<IProductTreeItem, IProductTreeItemHandler, ProductTreeSuggestionsViewModel>>(),
                    c.Resolve<Func<IProductTreeItem, ProductTreeSearchViewModel>>(),
                    productTree,
                    c.Resolve<IProductTreeItemHandler>(),
                    c.Resolve<ICustomerAuditoryInformation>(),
                    c.Resolve<INavigationService>(),
                    c.Resolve<ManualCodeEntryCustomerCommand>());
            }).Named<Caliburn.Micro.Screen>("ProductTree").InstancePerDependency();
            
            // Each factory is registered as a singleton under the same interface. Resolving a
            // single IInputScreenFactory returns the last one registered, and resolving the
            // enumerable returns all of them in registration order.
            builder.RegisterType<AgeVerificationViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<AlphaNumericInputViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<AskForLoyaltyCardViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<NumericInputViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<SelectionViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<MessageViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<AwaitingForAttendantViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<WeightArticleViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<VisualVerificationViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<WelcomeMessageViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<LoginPasswordAuthViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
            builder.RegisterType<PaymentStatusViewModelFactory>().As<IInputScreenFactory>().SingleInstance();
        }
    }
}
