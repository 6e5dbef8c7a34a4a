using SelfCheckout.CashRegister.Messages;

namespace SelfCheckout.SecurityScale.Helpers
{
    using System.Threading.Tasks;
    using Engine.Interfaces;
    using SecurityScale.Interfaces;

    /// <summary>
    /// Security scale tare helper class.
    /// </summary>
    internal class TareHelper
    {
        /// <summary>
        /// Asks for confirmation and tares the security scale.
        /// </summary>
        /// <param name="securityScaleService">The security scale service.</param>
        /// <param name="dialogService">The dialog service.</param>
        public static void Tare(ISecurityScaleService securityScaleService, IModalDialogService dialogService)
        {
            var result = AskForConfirmation(dialogService).Result;
            if (result.GetValueOrDefault() == ConfirmResult.Yes)
            {
                using (dialogService.OpenStatusScreen(MessageText.Resource("SecurityScaleMessage.TareInProgress")))
                {
                    securityScaleService.Tare();
                }
            }
        }

        /// <summary>
        /// Notifies about scales tare and combat sensor drift during operation.
        /// </summary>
        /// <param name="securityScaleService">The security scale service.</param>
        /// <param name="dialogService">The dialog service.</param>
        public static void EmergencyTare(ISecurityScaleService securityScaleService, IModalDialogService dialogService)
        {
            dialogService.ShowInformation(MessageText.Resource("SecurityScaleMessage.ScalesTareConfirmation"), Recipient.Attendant).Wait();
            
            using (dialogService.OpenStatusScreen(MessageText.Resource("SecurityScaleMessage.TareInProgress")))
            {
                securityScaleService.Tare();
            }
        }
        
        private static Task<ConfirmResult?> AskForConfirmation(IModalDialogService dialogService)
        {
            return dialogService.ConfirmMessage(MessageText.Resource("SecurityScaleMessage.ScalesTareConfirmation"), Recipient.Customer,
                ConfirmType.YesNo);
            
        }
    }
}
