/*
 * The open lane's splash screen: a touch opens the customer's transaction (a scanned article does
 * the same through BarcodeEnteredEventHandler).
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget(CommonNavigationTargets.AwaitingCustomer)]
    public class AwaitingCustomerViewModel : Screen
    {
        private readonly IScoStateService scoStateService;

        public AwaitingCustomerViewModel(IScoStateService scoStateService)
        {
            this.scoStateService = scoStateService;
        }

        public void OpenTransaction()
        {
            if (scoStateService.CurrentState.Type == ScoStateType.AwaitingCustomer)
            {
                scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionOpened);
            }
        }
    }
}
