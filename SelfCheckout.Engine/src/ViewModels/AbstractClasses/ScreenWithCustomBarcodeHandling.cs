/*
 * Screen base that registers itself with the IEventService as a temporary handler for
 * BarcodeEnteredEvent while active, leaving the reaction to Handle in derived screens.
 */
using System;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.ViewModels.AbstractClasses
{
    public abstract class ScreenWithCustomBarcodeHandling : Screen, IEventHandler
    {
        #region private member
        private readonly IEventService eventService;
        #endregion

        #region abstract
        /// <summary>
        /// Receives the event together with busy and idle callbacks supplied by the dispatcher.
        /// </summary>
        public abstract void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction);
        #endregion

        #region ctor

        protected ScreenWithCustomBarcodeHandling(IEventService eventService)
        {
            this.eventService = eventService;
        }

        #endregion

        #region Screen

        protected override void OnActivate()
        {
            base.OnActivate();
            // Registered after base activation and removed on every deactivation, closing or not,
            // so a reactivated screen registers again.
            eventService.RegisterTemporaryEventHandler(this);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            eventService.UnregisterTemporaryEventHandler(this);
        }
        #endregion

        #region IEventHandler

        public Type EventType => typeof(BarcodeEnteredEvent);

        #endregion
    }
}
