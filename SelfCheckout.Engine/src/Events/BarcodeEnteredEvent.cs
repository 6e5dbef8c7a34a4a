/*
 * Holds a barcode, an optional add-on code and the input source as a blocking event that can be
 * awaited until handled. Both codes are trimmed on construction, so a null argument throws
 * NullReferenceException.
 */
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Events
{
    public class BarcodeEnteredEvent : BlockingEvent
    {
        public BarcodeEnteredEvent(string barcode, string addon, PluInputMode barcodeSource)
        {
            Barcode = barcode.Trim();
            Addon = addon.Trim();
            BarcodeSource = barcodeSource;
        }

        /// <summary>
        /// Without an add-on the chained constructor trims an empty string, so Addon is empty
        /// rather than null.
        /// </summary>
        public BarcodeEnteredEvent(string barcode, PluInputMode barcodeSource):
            this(barcode, string.Empty, barcodeSource)
        {
        }

        public string Barcode { get; private set; }
        public string Addon { get; private set; }
        public PluInputMode BarcodeSource { get; private set; }

        public override string EventName => "BarcodeEnteredEvent";

        public override string AdditionalLogInfo => $"Barcode: {Barcode} Addon: {Addon} BarcodeSource: {BarcodeSource}";
    }
}
