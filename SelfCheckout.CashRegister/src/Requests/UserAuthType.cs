/*
 * Undefined is last, at 3; a default-valued field reads QRCode instead.
 */
namespace SelfCheckout.CashRegister.Requests
{
    public enum UserAuthType
    { 
        QRCode,
        Mifare,
        HCE,
        Undefined
    }
}
