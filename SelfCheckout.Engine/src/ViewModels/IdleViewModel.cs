/*
 * Screen of the closed lane (ModalDialogService.OpenIdleScreen). Of the scans it takes only the
 * attendant's card.
 */
using System;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget(CommonNavigationTargets.Idle)]
    public class IdleViewModel : ScreenWithCustomBarcodeHandling
    {
        /// <summary>
        /// Built here, not injected. It gets the navigation service it needs to move on after an
        /// attendant barcode.
        /// </summary>
        private readonly AttendantBarcodeHandler attendantBarcodeHandler;

        public IdleViewModel(IEventService eventService, INavigationService navigationService) : base(eventService)
        {
            attendantBarcodeHandler = new AttendantBarcodeHandler(navigationService);
        }

        public override void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // The event is cast to BarcodeEnteredEvent without a check, so any other event type
            // sent to this screen throws InvalidCastException. The busy and idle actions are
            // passed through unchanged.
            attendantBarcodeHandler.HandleBarcode((BarcodeEnteredEvent)eventToHandle, setBusyAction, setIdleAction);
        }
    }
}
