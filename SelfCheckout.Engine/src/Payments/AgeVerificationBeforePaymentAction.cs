/*
 * Holds back entering payment when the receipt has an age-restricted article and the register does
 * not yet report an adult. It raises an alert and shows the age verification dialog with a token
 * that is cancelled as soon as the register reports an adult, which ends the dialog early. The
 * dialog's answer is forwarded to the articles service. The final outcome is read back from the
 * register's IsAnAdult rather than from the dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Alerts;
using SelfCheckout.Engine.Interfaces.Alerts.Entities;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Payments
{
    public class AgeVerificationBeforePaymentAction : IBeforeEnterPaymentViewAction
    {
        private readonly LorleRelRegisterService cashRegisterFacade;
        private readonly IAlertService alertService;
        private readonly IArticlesService articleService;
        private readonly IModalDialogService dialogService;

        public AgeVerificationBeforePaymentAction(
            LorleRelRegisterService cashRegisterFacade,
            IAlertService alertService,
            IArticlesService articleService,
            IModalDialogService dialogService)
        {
            this.cashRegisterFacade = cashRegisterFacade;
            this.alertService = alertService;
            this.articleService = articleService;
            this.dialogService = dialogService;
        }

        public bool ShouldExecute()
        {
            // A null IsAnAdult counts as not yet verified; an article with MinimumCustomerAge of 0
            // or less needs no check.
            return !(cashRegisterFacade.IsAnAdult ?? false) &&
                    cashRegisterFacade.Receipt.Positions.Any(x => x.Article.MinimumCustomerAge > 0);
        }

        public async Task<EnterPaymentResult> ExecuteAsync()
        {
            alertService.Invoke(new Alert("AgeConfirmationRequired", MultiLangStringFactory.Create("label.ageVerificationRequired"), DateTime.Now));

            try
            {
                Tuple<BasicOption, bool> age;
                // The provider lives only while the dialog is open; disposing it unsubscribes from
                // the register and releases the token source.
                using (var tokenProvider = new CancelOnAgeConfirmedTokenProvider(cashRegisterFacade))
                {
                    var configuration = new AgeVerificationConfiguration.Builder()
                        .WithCancellationToken(tokenProvider.Token)
                        .Build();

                    age = await dialogService.ShowInputDialog<Tuple<BasicOption, bool>>("AgeVerification", configuration);
                }

                // Only a YES first item sends a signal, and the second item chooses positive or
                // negative; any other option sends nothing.
                if (age.Item1 == BasicOption.YES)
                {
                    if (age.Item2)
                    {
                        await articleService.SignalCustomerAgeVerifiedPositively();
                    }
                    else 
                    {
                        await articleService.SignalCustomerAgeVerifiedNegatively();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Log.Instance.LogInfo("Age verification was cancelled");
            }

            // If the dialog was cancelled because an adult was reported, this yields
            // EnterConfirmed; a null or false IsAnAdult gives EnterCancelled.
            return (cashRegisterFacade.IsAnAdult.HasValue && cashRegisterFacade.IsAnAdult.Value) ? EnterPaymentResult.EnterConfirmed : EnterPaymentResult.EnterCancelled;
        }
    }
}
