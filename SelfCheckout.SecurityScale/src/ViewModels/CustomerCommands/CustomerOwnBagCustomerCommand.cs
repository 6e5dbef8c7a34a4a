/*
 * Customer-facing command that lets a shopper declare their own bag. It is offered only while four
 * things hold: the receipt is empty, or holds a single position while a loyalty card is on it; no
 * own-bag weight is recorded; no own-bag processing is running; and the base check passes. Execute
 * hands the work to the shared CustomerOwnBagProcessingBehavior as a manual request. Availability
 * is re-evaluated after changes from the behavior or the cash register observable, and whenever
 * the scale reports an own-bag, confirmed or rejected event.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.CustomerCommands;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.SecurityScale.ViewModels.CustomerCommands
{
    internal class CustomerOwnBagCustomerCommand : CustomerCommand
    {
        private readonly ISecurityScaleService securityScaleService;
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior;

        public CustomerOwnBagCustomerCommand(
            IScoStateService scoStateService,
            ISecurityScaleService securityScaleService,
            LorleRelRegisterService cashRegisterService,
            CustomerOwnBagProcessingBehavior customerOwnBagProcessingBehavior)
            : base(scoStateService, "{61EC1E08-5D2F-43DC-9FC4-35C2C332625F}", "SecurityScale.CustomerCommand.CustomerOwnBag.DisplayName", "Images.CustomerOwnBag")
        {
            this.securityScaleService = securityScaleService;
            this.cashRegisterService = cashRegisterService;
            this.customerOwnBagProcessingBehavior = customerOwnBagProcessingBehavior;

            // CombineLatest emits only after both sources have emitted at least once. Throttle
            // then waits for 150 ms of quiet, so a burst collapses into one refresh. For example,
            // three emissions 50 ms apart give a single RaiseCanExecuteChanged 150 ms after the
            // last.
            customerOwnBagProcessingBehavior
                .CombineLatest(cashRegisterService.AsObservable(), (behavior, cr) => new object())
                .DistinctUntilChanged()
                .Throttle(TimeSpan.FromMilliseconds(150))
                .Subscribe(
                    scannerEnabled =>
                    {
                        RaiseCanExecuteChanged();
                    }
                );

            // Scale events of any other type return early, so they do not trigger CanExecute
            // refreshes.
            securityScaleService.Subscribe((SecurityScaleEvent data) =>
                                           {
                                               if (!IsOwnBagSecurityScaleEvent(data))
                                               {
                                                   return;
                                               }

                                               RaiseCanExecuteChanged();
                                           }
                                           );
        }

        public override bool CanExecute(object parameter)
        {
            // All four conditions must hold. The IsProcessing check keeps a second request from
            // starting while one is in progress.
            return base.CanExecute(parameter) &&
                   IsEmptyReceipt() &&
                   !IsCustomerOwnBagAlreadyDeclared() &&
                   !customerOwnBagProcessingBehavior.IsProcessing;
        }

        public override void Execute(object parameter)
        {
            customerOwnBagProcessingBehavior.RequestProcessing(CustomerOwnBagProcessingBehavior.ProcessingType.Manual);
        }

        private bool IsEmptyReceipt()
        {
            // True when there is no receipt, when it has no positions, or when it has exactly one
            // position and a loyalty card is on the receipt. A receipt with one scanned article
            // and no card gives false.
            return (cashRegisterService.Receipt == null) ||
                   (cashRegisterService.Receipt != null) &&
                   (!cashRegisterService.Receipt.Positions.Any() ||
                    (cashRegisterService.Receipt.Positions.Count == 1) && (cashRegisterService.IsAnyLoyaltyCardOnReceipt));
        }

        private bool IsCustomerOwnBagAlreadyDeclared()
        {
            // Any positive recorded own-bag weight counts as already declared; zero allows a new
            // declaration.
            return securityScaleService.CustomerOwnBagWeight > 0;
        }

        private bool IsOwnBagSecurityScaleEvent(SecurityScaleEvent data)
        {
            // These three event types are the ones that refresh the command's availability.
            return (data is SecurityScaleCustomerOwnBagEvent) ||
                   (data is SecurityScaleCustomerOwnBagConfirmedEvent) ||
                   (data is SecurityScaleCustomerOwnBagRejectedEvent);
        }
    }
}
