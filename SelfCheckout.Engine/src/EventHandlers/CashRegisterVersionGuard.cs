/*
 * Warns the customer when a connected cash register's version does not match the configured
 * minimum. The constructor subscribes to a stream of cash register services and checks each one as
 * it arrives. A service without an identity, or with a version string that does not parse, is
 * ignored. On a mismatch, the dialog is queued on the task executor, so the subscription callback
 * does not wait for the customer to close it.
 */
using System;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;

namespace SelfCheckout.Engine.EventHandlers
{
    public class CashRegisterVersionGuard
    {
        private readonly Version minimalCashRegisterVersion;
        private readonly ITaskExecutor taskExecutor;
        private readonly IModalDialogService dialogService;

        public CashRegisterVersionGuard(Version minimalCashRegisterVersion, IObservable<LorleRelRegisterService> cashRegisterService, ITaskExecutor taskExecutor, IModalDialogService dialogService)
        {
            this.minimalCashRegisterVersion = minimalCashRegisterVersion;
            this.taskExecutor = taskExecutor;
            this.dialogService = dialogService;
            cashRegisterService.Subscribe(s =>
            {
                if (s.Identity != null)
                {
                    Version cashRegisterVersion;
                    // A null version is turned into an empty string, which fails to parse and
                    // causes the check to be skipped.
                    if (Version.TryParse(s.Identity.CashRegisterVersion ?? string.Empty, out cashRegisterVersion))
                    {
                        if (!IsVersionCompatible(cashRegisterVersion))
                        {
                            ShowObsoleteCashRegisterMessage(cashRegisterVersion);
                        }
                    }
                }
            });
        }

        private void ShowObsoleteCashRegisterMessage(Version current)
        {
            // The text is built by a delegate from the translated template, with the minimum
            // version as {0} and the actual version as {1}.
            taskExecutor.ExecuteAsync(async () => await dialogService.ShowInformation(MessageText.Generated(() => string.Format(TranslationSource.Instance["label.incorrectCashRegister"], minimalCashRegisterVersion, current)), CashRegister.Messages.Recipient.Customer));
        }

        /// <summary>
        /// Major and minor must equal the minimum, and then the full version must be at least the
        /// minimum. With a minimum of 2.3.5: 2.3.7 passes, while 2.3.4, 2.4.0 and 3.0 fail. So does
        /// 2.3, because its undefined build number compares lower than 5.
        /// </summary>
        private bool IsVersionCompatible(Version version)
        {
            if (version.Major != minimalCashRegisterVersion.Major ||
                version.Minor != minimalCashRegisterVersion.Minor)
            {
                return false;
            }

            return version >= minimalCashRegisterVersion;
        }
    }
}
