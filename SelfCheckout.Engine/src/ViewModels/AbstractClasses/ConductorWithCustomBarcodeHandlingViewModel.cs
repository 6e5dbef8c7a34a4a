/*
 * Caliburn.Micro conductor bases that handle BarcodeEnteredEvent while they are active. Each
 * variant registers itself with the IEventService as a temporary event handler when activated and
 * unregisters on every deactivation, so the registration lasts only from one activation to the
 * next deactivation. Derived view models supply the reaction through Handle. OneActive and
 * AllActive differ only in the conductor they extend.
 */
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using System;

namespace SelfCheckout.Engine.ViewModels.AbstractClasses {
    public class ConductorWithCustomBarcodeHandlingViewModel {
        public class Collection {
            public abstract class OneActive : Conductor<object>.Collection.OneActive, IEventHandler {
                #region private member

                private readonly IEventService eventService;

                #endregion

                #region abstract

                /// <summary>
                /// Derived classes implement the barcode reaction here; the busy and idle callbacks
                /// come from whoever dispatches the event.
                /// </summary>
                public abstract void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction);

                #endregion

                #region IEventHandler

                /// <summary>
                /// Tells the event service which event type this handler is registered for.
                /// </summary>
                public Type EventType => typeof (BarcodeEnteredEvent);

                #endregion

                #region ctor

                protected OneActive(IEventService eventService) {
                    this.eventService = eventService;
                }

                #endregion

                #region Methods

                protected override void OnActivate() {
                    base.OnActivate();
                    // Registration follows base.OnActivate, so the conductor's own activation has
                    // run before events can be routed here.
                    eventService.RegisterTemporaryEventHandler(this);
                }

                protected override void OnDeactivate(bool close) {
                    base.OnDeactivate(close);
                    // Unregisters on plain deactivation too, not just on close; the next
                    // OnActivate registers again.
                    eventService.UnregisterTemporaryEventHandler(this);
                }

                #endregion
            }

            /// <summary>
            /// Same registration lifecycle as OneActive, for a conductor that keeps all its items
            /// active.
            /// </summary>
            public abstract class AllActive : Conductor<object>.Collection.AllActive, IEventHandler {
                #region private member

                private readonly IEventService eventService;

                #endregion

                #region abstract

                public abstract void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction);

                #endregion

                #region IEventHandler

                public Type EventType => typeof(BarcodeEnteredEvent);

                #endregion

                #region ctor

                protected AllActive(IEventService eventService) {
                    this.eventService = eventService;
                }

                #endregion

                #region Methods

                protected override void OnActivate() {
                    base.OnActivate();
                    eventService.RegisterTemporaryEventHandler(this);
                }

                protected override void OnDeactivate(bool close) {
                    base.OnDeactivate(close);
                    eventService.UnregisterTemporaryEventHandler(this);
                }
                #endregion
            }
        }
    }
}
