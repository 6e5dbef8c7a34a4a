/*
 * Attendant command that settles an open age check. It is offered only while the alert service
 * holds an active alert of type AgeConfirmationRequired and the logged-in attendant has
 * VerifyAgeScoRight. Running it shows a yes/no dialog addressed to the attendant. The answer goes
 * to the articles service as a positive or negative verification. Everything after the log entry
 * runs through the task executor.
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
using System.Linq;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces.Alerts;
namespace SelfCheckout.Engine.ViewModels.AttendantCommands
{
    // Lets the attendant answer a pending age verification: adult or not.
    public class AgeVerificationCommand : AttendantCommand
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(AgeVerificationCommand));
        private const string AgeConfirmationRequired = "AgeConfirmationRequired";
        private readonly IArticlesService articlesService;
        private readonly IAlertService alertService;
        private readonly IModalDialogService dialogService;

        public AgeVerificationCommand(ITaskExecutor taskExecutor, IAttendantService attendantService, IArticlesService articlesService,
            IAlertService alertService, IModalDialogService dialogService)
            : base(taskExecutor, attendantService, "button.ageVerification", AccessRightIds.VerifyAgeScoRight)
        {
            this.articlesService = articlesService;
            this.alertService = alertService;
            this.dialogService = dialogService;
        }

        public override bool CanExecute(object parameter)
        {
            // The base access-right check runs first, so the alert lookup happens only for
            // attendants allowed to verify ages.
            if (!base.CanExecute(parameter))
            {
                return false;
            }

            // Matches the alert type exactly against the constant string; one matching alert is
            // enough.
            return alertService.ActiveAlerts.Any(a => a.Type == AgeConfirmationRequired);
        }

        protected override void Execute(object parameter, object[] infos)
        {
            logger.Info("Attendant: Age verification");
            TaskExecutor.ExecuteAsync(async () =>
            {
                ConfirmResult? result = await dialogService.ShowYesNoDialog(MessageText.Resource("label.isCustomerAdult"), Recipient.Attendant);
                // Any other outcome, such as a null result when the dialog closes without an
                // answer, signals nothing to the articles service.
                if (result == ConfirmResult.Yes)
                {
                    await articlesService.SignalCustomerAgeVerifiedPositively();
                }
                else if (result == ConfirmResult.No)
                {
                    await articlesService.SignalCustomerAgeVerifiedNegatively();
                }
            });
        }
    }
}
