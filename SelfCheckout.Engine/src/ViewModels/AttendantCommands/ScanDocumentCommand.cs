/*
 * Lets the attendant add a document to the receipt by its PLU, and is offered only while the cash
 * register has a receipt. Execute builds a new PLU input screen, navigates to it and attaches a
 * continuation to the screen's completion source. Execute returns right after navigation. The
 * receipt changes later, inside that continuation, once the screen completes with a PLU.
 */
using System;
using log4net;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using System.Threading.Tasks;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Asks for a document's PLU (typed or scanned) and adds the document to the open receipt.
    public class ScanDocumentCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ScanDocumentCommand));
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly INavigationService navigationService;
        /// <summary>
        /// A factory rather than a single instance, so every Execute gets a new screen with its own
        /// completion source that has not yet completed.
        /// </summary>
        private readonly Func<DocumentPluInputViewModel> documentPluInputViewModelFactory;

        public ScanDocumentCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, LorleRelRegisterService cashRegisterService,
            INavigationService navigationService, Func<DocumentPluInputViewModel> documentPluInputViewModelFactory)
            : base(taskExecutor, attendantService, "button.scanDocument", null)
        {
            this.cashRegisterService = cashRegisterService;
            this.navigationService = navigationService;
            this.documentPluInputViewModelFactory = documentPluInputViewModelFactory;
        }

        public override bool CanExecute(object parameter)
        {
            return cashRegisterService.Receipt != null;
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Scan document");
            var screen = documentPluInputViewModelFactory();
            navigationService.NavigateTo(screen);
            screen.TaskCompletionSource.Task.ContinueWith(task =>
            {
                // A null or empty result lets the screen finish without touching the receipt.
                if (!string.IsNullOrEmpty(task.Result))
                {
                    cashRegisterService.AddDocumentByPlu(task.Result);
                }
            });
        }
    }
}
