/*
 * Carries the register's reported state: register and shop numbers, its version and server host,
 * whether a user is logged in and a receipt is started, the current receipt and a paper-ending
 * flag.
 */
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister.Integration.Entities.Responses
{
    internal class CashRegisterInfoResponse : Response
    {
        public string CashRegisterNumber { get; set; }
        public string ShopNumber { get; set; }
        public string CashRegisterVersion { get; set; }
        public string CashRegisterServerHost { get; set; }
        public bool IsUserLogged { get; set; }
        public bool IsReceiptStarted { get; set; }
        public ReceiptDto CurrentReceipt { get; set; }
        public bool IsPaperEnding { get; set; }
    }
}
