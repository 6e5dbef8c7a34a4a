/*
 * Connects alerts to pagers once the main window is up; before that it does nothing. From then on
 * each alert change reaches the lambda below, and PagerManager is asked to notify for each invoked
 * alert.
 */
using System;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.AttendantNotification
{
    /// <summary>
    ///     Sends every invoked alert to the registered pagers.
    /// </summary>
    public class PagerApplicationStartupItem : IApplicationStartupItem
    {
        private readonly IObservable<AlertChange> alerts;
        private readonly PagerManager pagerManager;
        private IDisposable subscription;

        public PagerApplicationStartupItem(IObservable<AlertChange> alerts, IScoStateService scoStateService, PagerManager pagerManager)
        {
            this.alerts = alerts;
            this.pagerManager = pagerManager;
        }

        public void BeforeMainWindow(ApplicationStartupContext context)
        {
        }

        public void AfterMainWindow(ApplicationStartupContext context)
        {
            // Only AlertInvoked changes are passed on; every other kind of AlertChange is ignored
            // here, so pagers hear of an alert only when it is invoked.
            subscription = alerts.Subscribe(change =>
            {
                if (change is AlertInvoked invoked)
                {
                    pagerManager.Notify(invoked.Alert);
                }
            });
        }
    }
}
