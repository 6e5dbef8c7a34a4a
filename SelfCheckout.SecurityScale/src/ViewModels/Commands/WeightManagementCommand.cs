/*
 * Attendant command that opens the weight management screen. Each Execute invokes the view-model
 * factory and passes the result to the navigation service. The command is offered only when three
 * conditions hold. The base attendant check must pass. The weight management service must allow
 * data manipulation. The security scale service must have no pending transaction. Unlike the scale
 * commands built by SecurityScaleCommandFactory, it is constructed with a new DummyTaskExecutor
 * and the weight-management access right.
 */
using log4net;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.SecurityScale.Interfaces;
using System;

namespace SelfCheckout.SecurityScale.ViewModels.Commands
{
    internal class WeightManagementCommand : SecurityScaleCommand
    {
        private readonly INavigationService navigationService;
        /// <summary>
        /// Invoked on each execution rather than once, so the view model is obtained at navigation
        /// time.
        /// </summary>
        private readonly Func<WeightManagementViewModel> weightManagementViewModelFactory;
        private readonly IWeightManagementService weightManagementService;

        private readonly ILog logger = LogManager.GetLogger(typeof(WeightManagementCommand));

        public WeightManagementCommand(IAttendantService attendantService, INavigationService navigationService, 
            Func<WeightManagementViewModel> weightManagementViewModelFactory, ISecurityScaleService securityScaleService, 
            IWeightManagementService weightManagementService)
            : base(new DummyTaskExecutor(), attendantService, GetResource("WeightManagementCommand"), 
                SecurityScaleAccessRights.WeightManagement, securityScaleService)
        {
            this.navigationService = navigationService;
            this.weightManagementViewModelFactory = weightManagementViewModelFactory;
            this.weightManagementService = weightManagementService;
        }

        public override bool CanExecute(object parameter)
        {
            // All three conditions must hold; for example, while a transaction is pending the
            // command is unavailable even if data manipulation is allowed. As in SoftZeroCommand,
            // the base check receives null.
            return base.CanExecute(null) && weightManagementService.AllowsDataManipulation && !SecurityScaleService.IsPendingTransaction;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.InfoFormat("Attendant: Command triggered {0}", GetType().Name);
            // The navigation target comes straight from the factory call, and the command
            // parameter is not used.
            navigationService.NavigateTo(weightManagementViewModelFactory.Invoke());
        }
    }
}
