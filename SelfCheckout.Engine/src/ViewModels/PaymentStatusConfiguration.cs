/*
 * What the payment status screen needs: the tender request being paid, whether payment messages
 * are hidden, and the handler that takes barcodes scanned meanwhile.
 */
using System.Threading;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class PaymentStatusConfiguration : DialogConfiguration
    {
        public PaymentRequest PaymentRequest { get; }

        public bool HidePaymentMessages { get; }

        public IEventHandler BarcodeHandler { get; }

        public PaymentStatusConfiguration(PaymentRequest paymentRequest, bool hidePaymentMessages, IEventHandler barcodeHandler, CancellationToken cancellationToken)
            : base(cancellationToken)
        {
            PaymentRequest = paymentRequest;
            HidePaymentMessages = hidePaymentMessages;
            BarcodeHandler = barcodeHandler;
        }
    }
}
