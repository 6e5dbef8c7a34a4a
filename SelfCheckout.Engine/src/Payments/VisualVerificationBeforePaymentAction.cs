/*
 * Holds the customer at a visual verification dialog before payment when the receipt has articles
 * marked for visual verification or high risk and the register does not yet report them verified.
 * It raises an alert, lists the marked articles grouped by name with summed quantities, and
 * attaches an attendant check that requires an access right. The dialog's boolean answer becomes
 * EnterConfirmed or EnterCancelled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.ViewModels.AttendantCommands;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Payments
{
    public class VisualVerificationBeforePaymentAction : IBeforeEnterPaymentViewAction
    {
        private readonly LorleRelRegisterService cashRegisterFacade;
        private readonly IAlertService alertService;
        private readonly IModalDialogService dialogService;

        public VisualVerificationBeforePaymentAction(
            LorleRelRegisterService cashRegisterFacade,
            IAlertService alertService,
            IModalDialogService dialogService)
        {
            this.cashRegisterFacade = cashRegisterFacade;
            this.alertService = alertService;
            this.dialogService = dialogService;
        }

        public bool ShouldExecute()
        {
            // A null IsVisuallyVerified counts as not verified.
            return !(cashRegisterFacade.IsVisuallyVerified ?? false) &&
                   cashRegisterFacade.Receipt.Positions.Any(x => x.Article.VisualVerify || x.Article.HighRisk);
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            alertService.Invoke(new Alert("VisualConfirmationRequired", MultiLangStringFactory.Create("label.visualVerificationNeeded"), DateTime.Now));

            var configuration = new VisualVerificationConfiguration.Builder()
                .WithMessage(MultiLangStringFactory.Create("label.productVisualVerification"))
                .WithVerificationList(string.Join(
                    "\n",
                    cashRegisterFacade.Receipt.Positions
                        .Where(x => x.Article.VisualVerify || x.Article.HighRisk)
                        .GroupBy(x => x.Article.ArticleName)
                        .Select(x => $"{(x.Sum(y => y.Quantity) / 1000)} * {x.Key}")
                        .ToArray()))
                .WithAttendantVerification(new Tools.Wpf.VerificationDetails()
                {
                    AccessRight = AccessRightIds.VerifyAgeScoRight,
                    AdditionalMessage = MultiLangStringFactory.Create("label.visualVerificationNeeded").GetText(null)
                })
                .Build();

            return await dialogService.ShowInputDialog<bool>("VisualVerifyItem", configuration) ? EnterPaymentResult.EnterConfirmed : EnterPaymentResult.EnterCancelled;
        }
    }
}
