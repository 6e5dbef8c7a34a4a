/*
 * When to show the scan-item invitation: never, before the first item, or always.
 */
namespace SelfCheckout.Engine.ViewModels.AbstractClasses
{
    public enum ShowScanItemInvitation
    {
        Never = 0,
        BeforeFirstItem = 1,
        Always = 2
    }
}
