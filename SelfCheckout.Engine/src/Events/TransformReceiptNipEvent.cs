/*
 * Blocking event asking for the receipt to be turned into a standard receipt with NIP. Its handler
 * releases waiters through StopAwaiting.
 */
using SelfCheckout.Engine.External.CashRegister.Receipt.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class TransformReceiptNipEvent : BlockingEvent
    {
        public override string EventName
        {
            get { return "TransformReceiptNipEvent"; }
        }

        public override string AdditionalLogInfo
        {
            // Logs the name of the StandardWithNip receipt type.
            get { return string.Format("{0}", FiscalReceiptType.StandardWithNip); }
        }
    }
}
