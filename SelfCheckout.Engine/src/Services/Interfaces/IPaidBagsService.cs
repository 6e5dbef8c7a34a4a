/*
 * Paid-bag handling when a receipt opens and when going to payment, each with an allowed check and
 * a handler; only the payment handler returns an EnterPaymentResult.
 */
using System.Threading.Tasks;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IPaidBagsService
    {
        bool IsAddingBagsOnReceiptViewEnabled { get; }

        bool IsAskingForPaidBagsOnReceiptOpenAllowed();

        Task HandlePaidBagsOnReceiptOpen();

        bool IsAskingForPaidBagsOnGoToPaymentAllowed();

        Task<EnterPaymentResult> HandlePaidBagsOnGoToPayment();

        /// <summary>
        /// Bags can also be added by count.
        /// </summary>
        Task AddPaidBagsToReceipt(int numberOfPaidBags);
    }
}
