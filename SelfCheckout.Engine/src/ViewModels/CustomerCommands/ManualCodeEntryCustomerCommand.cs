/*
 * The customer's "type the code" button: opens the manual code entry and hands the typed code on
 * as a manually entered barcode.
 */
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces.Entities;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using PluInputMode = global::CashRegister.Entities.PluInputMode;

namespace SelfCheckout.Engine.ViewModels.CustomerCommands
{
    public class ManualCodeEntryCustomerCommand : CustomerCommand
    {
        private readonly INavigationService navigationService;
        private readonly IEventAggregator eventAggregator;

        public ManualCodeEntryCustomerCommand(IScoStateService scoStateService, INavigationService navigationService, IEventAggregator eventAggregator)
            : base(scoStateService, "ManualCodeEntry", "button.manualCodeEntry", "Images.ManualCodeEntry")
        {
            this.navigationService = navigationService;
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// It is async void because ICommand.Execute returns void. The caller gets control back at
        /// the await while the entry screen waits for input.
        /// </summary>
        public override async void Execute(object parameter)
        {
            // If navigation does not give back a screen that returns a string, the command does
            // nothing.
            if (!(navigationService.NavigateTo(CommonNavigationTargets.ManualCodeEntry) is IInputScreen<string> screen))
            {
                return;
            }

            string code = await screen.TaskCompletionSource.Task;
            if (!string.IsNullOrEmpty(code))
            {
                // A non-empty code is published on a background thread as a barcode marked as
                // manual input. The barcode event handlers then take it the same way as a scanned
                // code.
                eventAggregator.PublishOnBackgroundThread(new BarcodeEnteredEvent(new Barcode(code, PluInputMode.Manual)));
            }
        }
    }
}
