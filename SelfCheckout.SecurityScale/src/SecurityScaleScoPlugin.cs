using Autofac;
using Core.Configuration;
using Core.Plugins;
using Core.Resources;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.SecurityScale.Alerts;
using SelfCheckout.SecurityScale.Configurations;
using SelfCheckout.SecurityScale.ViewModels;

namespace SelfCheckout.SecurityScale
{
    /// <summary>
    /// The SecurityScale plugin provides all the necessary pieces to check that customer has put
    /// every single article on the bagging scales within self-service check out environment.
    ///
    /// Run-time environment properly shows all the views necessary to guide the customer through
    /// the weighing of every single article.
    ///
    /// Please keep in mind that this plugin uses all dispatcher states:
    /// <list type="table">
    /// <listheader>
    /// <term>State</term> <description>Method</description>
    /// </listheader>
    /// <item>
    /// <term>WorkStation: <see cref="IWorkstationState"/>
    /// </term>
    /// <description>
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnWorkstationOpened"/>
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnTransactionOpened"/>
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnTransactionFinished"/>
    /// </description>
    /// </item>
    /// <item>
    /// <term>Receipt: <see cref="IReceiptState"/>
    /// </term>
    /// <description>
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnAddArticle"/>
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnAbandonAddArticle"/> 
    /// -<see cref="SecurityScalePackingZoneBehaviorStrategy.OnRemoveArticle"/>
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    public class SecurityScaleScoPlugin : IScoPlugin
    {
        public void OnCreate(Node config)
        {
            Autoconf.Assemble(SecurityScaleConfiguration.Instance, config);
        }
        
        public void OnConfigure(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterModule<SecurityScaleModule>();
            containerBuilder.RegisterModule<SecurityScaleAlertModule>();
            containerBuilder.RegisterAssemblyViews(GetType().Assembly);
            containerBuilder.RegisterAssemblyViewModels(GetType().Assembly);
            containerBuilder.RegisterAssemblyAttendantCommands(GetType().Assembly);
            containerBuilder.RegisterAssemblyAttendantNotificationPatterns(GetType().Assembly);
        }

        public void OnStart(IComponentContext componentContext)
        {
            var viewModelId = typeof(WeightManagementViewModel);
            Singleton<ViewsWithScannerEnabledHelper>.Instance.ViewsWithBarcodeScannerEnabled.Add(viewModelId);
        }
    }
}
