/*
 * Screen shown while an attendant keeps the lane blocked (BlockScoCommand); the lane light shows
 * the locked pattern while it is open. Of the scans it takes only the attendant's card.
 */
using System;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.AbstractClasses;

namespace SelfCheckout.Engine.ViewModels
{
    public class ScoLockedViewModel : ScreenWithCustomBarcodeHandling
    {
        private readonly AttendantBarcodeHandler attendantBarcodeHandler;

        public ScoLockedViewModel(IEventService eventService, INavigationService navigationService) : base(eventService)
        {
            attendantBarcodeHandler = new AttendantBarcodeHandler(navigationService);
        }

        public override void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            attendantBarcodeHandler.HandleBarcode((BarcodeEnteredEvent)eventToHandle, setBusyAction, setIdleAction);
        }
    }
}
