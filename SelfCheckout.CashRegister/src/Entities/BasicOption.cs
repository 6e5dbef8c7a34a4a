/*
 * Enumerates option values; Back through Confirm continue implicitly from 5 to 8.
 */
namespace SelfCheckout.CashRegister.Entities
{
    public enum BasicOption
    {
        OptionYes = 0,
        OptionNo = 1,
        OptionOk = 2,
        OptionCancel = 3,
        OptionMore = 4,
        Back,
        Pay,
        Accept,
        Confirm,
        Yes = OptionYes,
        /// <summary>
        /// Aliases share values, so ToString on 0 may return any of its three names.
        /// </summary>
        YES = OptionYes,
        No = OptionNo,
        Ok = OptionOk,
        Cancel = OptionCancel
    }
}
