/*
 * Holds the getInfo answer in mutable properties and compares two answers field by field,
 * including the Response status and the current receipt, so any change in them makes the answers
 * unequal. ToString gives a short log line.
 */
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Tools;

namespace SelfCheckout.CashRegister.Responses
{
    /// <summary>
    /// State of the cash register as reported by getInfo; compared by value to detect a change.
    /// </summary>
    public class CashRegisterInfo : Response
    {
        public string CashRegisterNumber { get; set; }

        public string ShopNumber { get; set; }

        public string CashRegisterVersion { get; set; }

        public string CashRegisterServerHost { get; set; }

        public bool IsUserLogged { get; set; }

        public bool IsReceiptStarted { get; set; }

        public Receipt CurrentReceipt { get; set; }

        public bool IsPaperEnding { get; set; }

        public override bool Equals(object obj)
        {
            var c = obj as CashRegisterInfo;
            if (c == null) return false;
            // Status fields come first, so an error answer differs from a success answer that
            // carries the same data.
            if (Success != c.Success || ErrorType != c.ErrorType || ErrorMessage != c.ErrorMessage) return false;
            if (CashRegisterNumber != c.CashRegisterNumber || ShopNumber != c.ShopNumber) return false;
            if (CashRegisterVersion != c.CashRegisterVersion || CashRegisterServerHost != c.CashRegisterServerHost) return false;
            if (IsUserLogged != c.IsUserLogged || IsReceiptStarted != c.IsReceiptStarted || IsPaperEnding != c.IsPaperEnding) return false;

            // The static Equals treats two null receipts as equal and otherwise uses
            // Receipt.Equals, which leaves out Info and the promotion report.
            return Equals(CurrentReceipt, c.CurrentReceipt);
        }

        public override int GetHashCode()
        {
            // The hash comes from the GetHashCodeOnProperties extension in SelfCheckout.Tools.
            return this.GetHashCodeOnProperties();
        }

        public override string ToString()
        {
            // Leaves out the server host, the current receipt and the error fields.
            return $"CashRegisterNumber: {CashRegisterNumber} ShopNumber: {ShopNumber} Version: {CashRegisterVersion} " +
                   $"UserLogged: {IsUserLogged} ReceiptStarted: {IsReceiptStarted} PaperEnding: {IsPaperEnding}";
        }
    }
}
