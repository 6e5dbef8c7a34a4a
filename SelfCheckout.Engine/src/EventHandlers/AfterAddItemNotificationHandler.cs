/*
 * Reacts to an item being added at the register: when the added article is a document and no
 * receipt is open afterwards, it logs the event and asks the checkout state service to move to the
 * transaction-closed state.
 */
namespace SelfCheckout.Engine.EventHandlers;
using log4net;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using System;
using System.Reflection;
using SelfCheckout.CashRegister;

public class AfterAddItemNotificationHandler : INotificationHandler
{
    private readonly LorleRelRegisterService cashRegisterService;
    private readonly IScoStateService scoStateService;
    private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public AfterAddItemNotificationHandler(LorleRelRegisterService cashRegisterService, IScoStateService scoStateService)
    {
        this.cashRegisterService = cashRegisterService;
        this.scoStateService = scoStateService;
    }

    public void Handle(INotification notificationToHandle)
    {
        if (notificationToHandle is AfterAddItemNotification notification)
        {
            // Ordinary articles and notifications without an article are ignored, so only a
            // document can end the transaction here.
            if (notification.Article != null && notification.Article.IsDocument)
            {
                // A null receipt means no receipt remains open after the document was processed,
                // and only that case closes the transaction.
                if (cashRegisterService.Receipt == null)
                {
                    logger.Info("Closing after processed document " + notification.AdditionalLogInfo);
                    scoStateService.RequestTransition(ScoStateTransitionTriggerType.TransactionClosed);
                }
            }           
        }
    }

    public Type NotificationType
    {
        get
        {
            return typeof(AfterAddItemNotification);
        }
    }
}
