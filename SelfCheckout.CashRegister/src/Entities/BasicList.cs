/*
 * Enumerates list kinds 0 to 5; the later names alias earlier values.
 */
namespace SelfCheckout.CashRegister.Entities
{
    [System.ComponentModel.TypeConverter(typeof(NameOrNumberEnumConverter))]
    public enum BasicList
    {
        ListYesNo = 0,
        ListOkCancel = 1,
        ListOk = 2,
        ListBack = 3,
        ListEmpty = 4,
        /// <summary>
        /// PaymentSelected takes 5 implicitly, following ListEmpty.
        /// </summary>
        PaymentSelected,
        YesNo = ListYesNo,
        OkCancel = ListOkCancel,
        /// <summary>
        /// Cancel shares value 1 with OkCancel rather than naming a separate list.
        /// </summary>
        Cancel = ListOkCancel,
        OK = ListOk,
        None = ListEmpty
    }
}
