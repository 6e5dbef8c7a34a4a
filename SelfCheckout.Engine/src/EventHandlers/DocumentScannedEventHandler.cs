/*
 * Adds a scanned document to the receipt by its PLU on a task from the task executor, and tells
 * the customer when the cash register rejects it. Handle returns at once. The busy and idle
 * callbacks bracket the work, and StopAwaiting on the event signals whoever waits for the scan to
 * be processed.
 */
using System;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.EventHandlers
{
    internal class DocumentScannedEventHandler : IEventHandler
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IModalDialogService dialogService;
        private readonly ITaskExecutor taskExecutor;
        private readonly ILog logger = LogManager.GetLogger(typeof(DocumentScannedEventHandler));

        public DocumentScannedEventHandler(LorleRelRegisterService cashRegisterService, IModalDialogService dialogService, ITaskExecutor taskExecutor)
        {
            this.cashRegisterService = cashRegisterService;
            this.dialogService = dialogService;
            this.taskExecutor = taskExecutor;
        }

        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            // The executor's task is not awaited, so Handle returns before the document is added.
            taskExecutor.ExecuteAsync(async () =>
            {
                try
                {
                    setBusyAction();

                    DocumentScannedEvent documentScannedEvent = (DocumentScannedEvent) eventToHandle;
                    logger.Debug("Handing document");

                    var addItemResult = cashRegisterService.AddDocumentByPlu(documentScannedEvent.DocumentPlu);
                    // A null result is treated the same as a failed one, so the customer sees the
                    // same message either way.
                    if (addItemResult == null || !addItemResult.Success)
                    {
                        await
                            dialogService.ShowInformation(MessageText.Resource("label.cannotLoadDocument"),
                                Recipient.Customer);
                    }

                    logger.Debug("Document handled");
                }
                finally
                {
                    // Idle is restored in finally, so the till leaves the busy state even when
                    // AddDocumentByPlu or the dialog throws.
                    (eventToHandle as DocumentScannedEvent)?.StopAwaiting();
                    setIdleAction();
                }
            });
        }

        public Type EventType => typeof(DocumentScannedEvent);
    }
}
