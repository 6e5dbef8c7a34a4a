/*
 * Lists pager notification modes; numbering starts at 1, so a default value of 0 matches no
 * member.
 */
namespace SelfCheckout.Devices.Interfaces
{
    public enum PagerMode
    {
        Beep = 1,
        Vibration,
        BeepAndVibration
    }
}
